/*
 * Carries one object's box at a given time: a time value, an object ID and an X, Y, Width, Height
 * rectangle. The parameterless constructor leaves every value at zero, and the other constructor
 * sets all six at once.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    [Serializable]
    [DataContract]
    public class MetaDataObject
    {
        [DataMember]
        public long Time { get; set; }
        [DataMember]
        public long ObjectID { get; set; }
        [DataMember]
        public int X { get; set; }
        [DataMember]
        public int Y { get; set; }
        [DataMember]
        public int Width { get; set; }
        [DataMember]
        public int Height { get; set; }

        public MetaDataObject()
        { }

        public MetaDataObject(long time, long objectid, int x, int y, int width, int height)
        {
            Time = time;
            ObjectID = objectid;
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
