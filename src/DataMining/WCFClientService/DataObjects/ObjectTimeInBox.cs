using System;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    /// <summary>
    /// Seconds-in-box result for one tracked object. ObjectID and NumberOfSeconds come from
    /// ObjectTimeReturnValue; NumberOfSecondsIn is the share of that total spent inside the
    /// rectangle.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ObjectTimeInBox : ObjectTimeReturnValue
    {
        public ObjectTimeInBox()
        { }
        public ObjectTimeInBox(long objectId, int totalSeconds, int secondsIn)
        {
            ObjectID = objectId;
            NumberOfSeconds = totalSeconds;
            NumberOfSecondsIn = secondsIn;
        }
        /// <summary>
        /// In hindsight, this should probably be "TimeIn", but its too late to change now.
        /// This is the number of seconds the object spent inside of the given rectangle.
        /// </summary>
        [DataMember]
        public int NumberOfSecondsIn { get; set; }
        [DataMember]
        public long TotalTicks { get; set; }
        [DataMember]
        public long TicksIn { get; set; }
        /// <summary>
        /// Renders both durations as minutes:seconds separated by a tab. For example, 125 total and
        /// 61 inside give "2:05\t1:01". Minutes are not wrapped into hours, so 3700 seconds shows
        /// as "61:40".
        /// </summary>
        public override string ToString()
        {
            string secondsPart = System.Convert.ToString(NumberOfSeconds % 60).PadLeft(2, '0');
            string minutesPart = System.Convert.ToString(NumberOfSeconds / 60);
            string totalTime = string.Format("{0}:{1}", minutesPart, secondsPart);
            secondsPart = System.Convert.ToString(NumberOfSecondsIn % 60).PadLeft(2, '0');
            minutesPart = System.Convert.ToString(NumberOfSecondsIn / 60);
            string timeIn = string.Format("{0}:{1}", minutesPart, secondsPart);
            return string.Format("{0}\t{1}", totalTime, timeIn);
        }
        [DataMember]
        public DateRange DateRange { get; set; }
    }
}
