/*
 * Models event records and the schedules that say when an event action applies.
 * EventActionSchedule pairs a schedule type with a string holding one character per 15-minute slot
 * of the day. It answers whether a DateTime falls on the right kind of day and in a slot marked
 * "3". Event keeps record start and end, event time, description, type and trigger as strings,
 * along with a list of camera IDs. Its chained constructors fill in the current time, the Contact
 * type or an empty camera list when a caller leaves them out.
 */
using System;
using System.Collections.Generic;

namespace BelriMex.SmartCamHvr.Client.Data {
    [Serializable]
    public class EventActionSchedule {
        public EventActionSchedule() { }
        /// <summary>
        /// Copies all three values, and the Schedule setter trims the string again. A null copyMe
        /// throws NullReferenceException.
        /// </summary>
        public EventActionSchedule(EventActionSchedule copyMe) {
            this.Schedule = copyMe.Schedule;
            this.ScheduleType = copyMe.ScheduleType;
            this.SpecialDate = copyMe.SpecialDate;
        }

        /// <summary>
        /// Defaults: a weekday schedule with empty slot data and no special date.
        /// </summary>
        private EventActionScheduleType _scheduleType = EventActionScheduleType.Weekday;
        private string _scheduleData = "";
        private DateTime _specialDate = DateTime.MinValue;

        public DateTime SpecialDate { get { return _specialDate; } set { _specialDate = value; } }
        public EventActionScheduleType ScheduleType { get { return _scheduleType; } set { _scheduleType = value; } }
        /// <summary>
        /// Trimming a null value throws NullReferenceException.
        /// </summary>
        public string Schedule { get { return _scheduleData; } set { _scheduleData = value.Trim(); } }

        /// <summary>
        /// Checks if the date passed in is on the schedule.
        /// </summary>
        public bool CheckDateIsOn(DateTime checkDate) {
            // A SpecialDate schedule matches only its own calendar date. Other types match by day
            // of week, with Saturday and Sunday counting as weekend. Any exception returns false,
            // including a schedule string too short for the slot.
            try {
                bool applies = false;
                if (this.ScheduleType == EventActionScheduleType.SpecialDate) {
                    //Special Dates are checked in a different way
                    if (this.SpecialDate.Date == checkDate.Date) {
                        applies = true;
                    }
                } else if (checkDate.DayOfWeek == DayOfWeek.Sunday || checkDate.DayOfWeek == DayOfWeek.Saturday) {
                    applies = (this.ScheduleType == EventActionScheduleType.Weekend);
                } else {
                    applies = (this.ScheduleType == EventActionScheduleType.Weekday);
                }

                if (applies) {
                    //See if the time matches as well
                    int bitIndex = (int)Math.Floor((double)((checkDate.Hour * 60) + checkDate.Minute) / 15) + 1;
                    // Only "3" turns the slot on. Any other character gives false, and so does a
                    // string of fewer than bitIndex characters.
                    if (this.Schedule.Substring(bitIndex - 1, 1) == "3") {
                        return true;
                    }
                }
            } catch (Exception) { }
            return false;
        }

        /// <summary>
        /// This function is used to determine if the date is a match to the chedule.
        /// This is a cheap way to make sure that only the date part is matched.
        /// </summary>
        public bool SpecialDateMatch(DateTime checkDate) {
            // Unlike CheckDateIsOn, this ignores the time of day and the slot string.
            if (this.ScheduleType == EventActionScheduleType.SpecialDate) {
                return this.SpecialDate.Date == checkDate.Date;
            }
            return false;
        }
    }

    [Serializable]
    public class Event {
        private string m_StartRecord;
        private string m_EndRecord;
        private string m_EventTime;
        private string m_EventDescription;
        private List<string> m_CameraID = new List<string>();
        /// <summary>
        /// "-1" stays unless a constructor or the property sets it.
        /// </summary>
        private string m_EventTypeID = "-1";
        private string m_TriggerID = "-1";

        public Event() {
        }

        /// <summary>
        /// Only the three time strings are copied. The camera list, type, trigger and description
        /// keep their initial values: an empty list, "-1", "-1" and null.
        /// </summary>
        public Event(Event obj) {
            this.m_StartRecord = obj.m_StartRecord;
            this.m_EndRecord = obj.m_EndRecord;
            this.m_EventTime = obj.m_EventTime;
        }

        /// <summary>
        /// Fills in the Contact type, a null description and an empty camera list, then replaces
        /// the default "-1" trigger.
        /// </summary>
        public Event(string TriggerID, string StartRecord, string EndRecord, string EventTime)
            : this(StartRecord, EndRecord, EventTime, EventTypes.Contact, null, new List<string>()) {
            this.m_TriggerID = TriggerID;
        }

        /// <summary>
        /// DateTime.Now is read three times and formatted with the current culture, so the three
        /// strings can differ if the clock moves between reads.
        /// </summary>
        public Event(List<string> CameraIDList, EventTypes EventTypeID, string EventDescription)
            : this(DateTime.Now.ToString(), DateTime.Now.ToString(), DateTime.Now.ToString(), EventTypeID, EventDescription, CameraIDList) {
        }

        /// <summary>
        /// The list is stored by reference. The type is kept as its enum name, so
        /// EventTypes.Contact becomes "Contact".
        /// </summary>
        public Event(string StartRecord, string EndRecord, string EventTime, EventTypes EventTypeID, string EventDescription, List<string> CameraIDList) {
            this.m_CameraID = CameraIDList;
            this.m_StartRecord = StartRecord;
            this.m_EndRecord = EndRecord;
            this.m_EventTime = EventTime;
            this.m_EventTypeID = EventTypeID.ToString();
            this.m_EventDescription = EventDescription;
        }

        public List<string> CameraID {
            get { return this.m_CameraID; }
            set { this.m_CameraID = value; }
        }

        public string StartRecord {
            get { return this.m_StartRecord; }
            set { this.m_StartRecord = value; }
        }

        public string EndRecord {
            get { return this.m_EndRecord; }
            set { this.m_EndRecord = value; }
        }

        public string EventTime {
            get { return this.m_EventTime; }
            set { this.m_EventTime = value; }
        }

        public string EventTypeID {
            get { return this.m_EventTypeID; }
            set { this.m_EventTypeID = value; }
        }

        public string EventDescription {
            get { return this.m_EventDescription; }
            set { this.m_EventDescription = value; }
        }

        public string TriggerID {
            get { return this.m_TriggerID; }
            set { this.m_TriggerID = value; }
        }
    }
}
