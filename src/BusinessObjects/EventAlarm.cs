/*
 * Represents an alarm event as a serializable object. The raw alarm code and door flag are stored
 * as integers and translated on demand into an EventAlarmTypeEnum. The door flag drives the rest
 * of the class: it picks which code table AlarmTypeEnumValue consults, and OnAlarm exposes it in
 * inverted form. XmlSerializer and DataContract see only AlarmType and OnDoor. The hand-built
 * XMLStringInternal appends the same two values after the base class fragment, under its own tag
 * names.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [DataContract]
	[XmlRoot("EVENTALARM")]
    public class EventAlarm : EventUserBase
    {
        #region Constructors

        /// <summary>
        /// Tags the event kind for the base class. The alarm code stays at -9999, which
        /// AlarmTypeEnumValue maps to Unknown.
        /// </summary>
        public EventAlarm()
        {
            this.EventInfoType = EventInfoTypeEnum.EventAlarm;
        }

        public EventAlarm(DateTime EventTime, int MinutesToLocal, Int32 alarmType, Int32 onDoor )
        {
            this.EventInfoType = EventInfoTypeEnum.EventAlarm;
            this.EventDateTime = EventTime;
            this.MinutesToLocal = MinutesToLocal;
            // The field is assigned directly, so unlike the OnDoor setter, any integer is kept
            // here. AlarmTypeEnumValue treats every non-zero value as a door.
            this._onDoor = onDoor;
            this._alarmType = alarmType;
        }

        public EventAlarm(DateTime EventTime, int MinutesToLocal, Int32 alarmType, Int32 onDoor, Int32 UserNumber)
        {
            this.EventInfoType = EventInfoTypeEnum.EventAlarm;
            this.EventDateTime = EventTime;
            this.MinutesToLocal = MinutesToLocal;
            this._onDoor = onDoor;
            this._alarmType = alarmType;
            this.PIN = UserNumber;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// -9999 matches no case in AlarmTypeEnumValue, so an alarm built without a code reports
        /// Unknown.
        /// </summary>
        private int _alarmType = -9999;
        private int _onDoor = 0;

        #endregion

        #region Public Properties

        [XmlElement("ALARMTYPE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int AlarmType
        {
            get
            {
                return this._alarmType;
            }
            set
            {
                this._alarmType = value;
            }
        }

        [XmlElement("ALARMDOOR", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int OnDoor
        {
            get
            {
                return this._onDoor;
            }
            set
            {
                // Values other than 0 and 1 are silently dropped and the previous flag stays in
                // place; for example, setting 2 after 1 keeps 1.
                if( value == 0 || value == 1 )
                {
                    this._onDoor = value;
                }
            }
        }
        #endregion

        #region not exported

        [XmlIgnore]
        public EventAlarmTypeEnum AlarmTypeEnumValue
        {
            get
            {
                // Zero selects the control-panel table and any other value selects the door table,
                // so the same code means different things: code 1 gives TriggerDurress with
                // _onDoor 0 but DoorOpen with _onDoor 1.
                if (_onDoor == 0)
                {
                    
                    // Control panel
                    switch (this._alarmType)
                    {
                        case -8: // triggerschedule
                            return EventAlarmTypeEnum.TriggerSchedule;
                        case 1: // triggerdurress
                            return EventAlarmTypeEnum.TriggerDurress;
                        case -1: // triggerOnVerify
                            return EventAlarmTypeEnum.TriggerFailedOnVerify;
                        case 55: // Tamper
                            return EventAlarmTypeEnum.Tamper;
                        case 1001: // invalid login attempt
                            return EventAlarmTypeEnum.InvalidLoginAttempt;
                    }
                }
                else
                {

                    // DOORS
                    switch (this._alarmType)
                    {
                        case 1: // open
                            return EventAlarmTypeEnum.DoorOpen;
                        // Codes 2 and 3 fall out of the switch and end up as Unknown, like any
                        // unlisted code.
                        case 2: // doitron close
                        case 3: // timer close
                            break; 
                        case 4: // not closed
                            return EventAlarmTypeEnum.DoorNotClosed;
                        case 5: // Closed countdown
                            return EventAlarmTypeEnum.TriggerDoorClosing;
                        case 53: // exitdoor
                            return EventAlarmTypeEnum.TriggerExitDoor;
                    }
                }

                // Reached for unlisted codes in either table, for door codes 2 and 3, and for the
                // -9999 default.
                return EventAlarmTypeEnum.Unknown;
            }
        }
        #endregion

        [XmlIgnore]
        public Int32 OnAlarm
        {
            get
            {
                // Only a stored value of exactly 1 counts as a door here; any other stored value,
                // including one set through a constructor, reads as 1.
                if (this._onDoor == 1)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                // Writing 1 marks a control-panel alarm; every other value, 0 included, marks a
                // door.
                if (value == 1)
                {
                    _onDoor = 0;
                }
                else
                {
                    _onDoor = 1;
                }
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "EventAlarm";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Base-class elements come first, then the alarm code and door flag; reordering
                // changes the produced string.
                return 
                    base.XMLStringInternal +
                    this.AlarmTypeXML +
                    this.OnDoorXML;
            }
        }

        #region Inernal xml functions
        private string AlarmTypeXML
        {
            get
            {
                return "<AlarmType>" + this._alarmType.ToString() + "</AlarmType>";
            }
        }
        private string OnDoorXML
        {
            get
            {
                return "<OnDoor>" + this._onDoor.ToString() + "</OnDoor>";
            }
        }
        #endregion
    }
}
