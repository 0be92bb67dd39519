/*
 * Holds a minimum and an optional maximum as a data contract, compared by value.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    [Serializable]
    [DataContract]
    public struct DwellRange
    {
        [DataMember]
        public int Minimum;
        [DataMember]
        public int? Maximum;

        public override bool Equals(object obj)
        {
            // Two ranges are equal when their Minimum values match and their Maximum values match;
            // a null Maximum equals only another null Maximum.
            DwellRange target = (DwellRange)obj;
            if (target.Minimum == Minimum && target.Maximum == Maximum)
                return true;
            else
                return false;
        }
    }
}
