/*
 * Carries a serializable start and end pair, plus a rolling flag and two integer offsets. The two
 * constructors differ only in whether they set IsRolling. ToString renders both ends in a short
 * month/day/year and clock form.
 */
using System;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    [Serializable]
    [DataContract]
    public struct DateRange
    {
        [DataMember]
        public DateTime Start;
        [DataMember]
        public DateTime End;

        [DataMember]
        public bool IsRolling;
        [DataMember]
        public int StartOffset;
        [DataMember]
        public int EndOffset;

        public DateRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
            IsRolling = false;
            StartOffset = 0;
            EndOffset = 0;
        }

        public DateRange(DateTime start, DateTime end, int startOffset, int endOffset)
        {
            Start = start;
            End = end;
            // The four-argument form always marks the range as rolling, even when both offsets are
            // zero.
            IsRolling = true;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Start.ToString("M/d/yy h:mm tt"), End.ToString("M/d/yy h:mm tt"));
        }
    }
}
