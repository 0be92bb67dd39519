/*
 * Holds a UTC instant together with a minute offset to local time, and derives the local time by
 * adding that offset. The offset defaults to this machine's current UTC offset unless a
 * constructor or setter supplies another.
 */
using System;

namespace BelriMex.BusinessObjects
{
    public class DateSpecial
    {
        #region Private Data

        private DateTime _aDate = DateTime.UtcNow;
        private int _minToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(System.DateTime.UtcNow).TotalMinutes;

        #endregion

        #region Ctor

        public DateSpecial()
        {
        }

        /// <summary>
        /// Send in a UTC datetime value.
        /// </summary>
        public DateSpecial(DateTime UTCDateTime)
        {
            DateUTC = UTCDateTime;
        }

        /// <summary>
        /// Send in a UTC Date Time, and MinutesToLocal = TotalMinutes( DateTime.Now - DateTime.UTC )
        /// </summary>
        public DateSpecial(DateTime UTCDateTime, int MinutesToLocal)
        {
            DateUTC = UTCDateTime;
            this.MinutesToLocal = MinutesToLocal;
        }
        #endregion


        #region Properties to set the date/local minutes

        public DateTime DateUTC
        {
            get { return _aDate; }
            set { _aDate = value; }
        }

        public int MinutesToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        public Int16 MinutesToLocalInt16
        {
            get
            {
                Int16 retMe = 0;
                // Goes through the string form, so an offset outside the Int16 range, such as
                // 40000, reads as 0 instead of wrapping.
                if (Int16.TryParse(MinutesToLocal.ToString(), out retMe))
                    return retMe;
                else return 0;
            }
            set
            {
                _minToLocal = value;
            }
        }

        public DateTime DateLocal
        {
            // With DateUTC at 12:00 and an offset of -300, this returns 07:00.
            get { return _aDate.AddMinutes(_minToLocal); }
            set
            {
                // Stores the UTC form and resets the offset to this machine's present offset,
                // replacing any offset set earlier.
                _aDate = value.ToUniversalTime();
                _minToLocal = (int)TimeZoneInfo.Local.GetUtcOffset(System.DateTime.UtcNow).TotalMinutes;
            }
        }
        #endregion
    }
}
