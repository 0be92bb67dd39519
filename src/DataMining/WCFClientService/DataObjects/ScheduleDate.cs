/*
 * Pairs a weekday with a time of day; ToString and TimeEquals only use the clock part of
 * TimeOfDay.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    [Serializable]
    [DataContract]
    public struct ScheduleDate
    {
        [DataMember]
        public DayOfWeek DayOfWeek;
        [DataMember]
        public DateTime TimeOfDay;

        public ScheduleDate(DayOfWeek day, DateTime time)
        {
            DayOfWeek = day;
            TimeOfDay = time;
        }

        public override string ToString()
        {
            string dayString = DayOfWeek.ToString();
            // Days starting with S or T keep two letters so Saturday/Sunday and Tuesday/Thursday
            // stay distinct; for example, Thursday at 2:30 PM gives "Th 2:30 PM", while Monday
            // gives "M".
            return string.Format("{0} {1}", (dayString.StartsWith("S") || dayString.StartsWith("T")) ? dayString.Substring(0, 2) : dayString.Substring(0, 1), TimeOfDay.ToString("h:mm tt"));
        }

        public bool TimeEquals(DateTime time)
        {
            bool retval = false;
            // Compares only the time-of-day parts, so the dates on both values are ignored.
            if (this.TimeOfDay.TimeOfDay == time.TimeOfDay)
                retval = true;
            return retval;
        }
    }
}
