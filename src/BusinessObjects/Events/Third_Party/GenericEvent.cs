/*
 * Carries a third-party event with a source address, a recording window, an event time, a type
 * number and a description, all fixed by the only constructor. The constructor also fills the base
 * row's type and timestamp. XMLStringInternal appends these fields after the base output, tagged
 * as FFRSmartShelfEvent.
 */
using System;
using System.Xml.Serialization;
using BelriMex.BusinessObjects;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Events.Third_Party
{
    [XmlRoot("GENERICEVENT")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class GenericEvent : EventInfoRowBase
    {
        private DateTime m_StartRecord = new DateTime();
        private DateTime m_EndRecord = new DateTime();
        private DateTime m_EventTime = new DateTime();
        private int m_EventTypeID = -1;
        private string m_EventDescription = "";
        private string m_EventSourceIP = "";

        public GenericEvent(string EventSourceIP, DateTime StartRecord, DateTime EndRecord, DateTime EventTime, int EventTypeID, string EventDescription)
            : base()
        {
            this.m_EventSourceIP = EventSourceIP;
            this.m_StartRecord = StartRecord;
            this.m_EndRecord = EndRecord;
            this.m_EventTime = EventTime;
            this.m_EventTypeID = EventTypeID;
            this.m_EventDescription = EventDescription;
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.Unknown;
            // The row timestamp is the moment of construction in UTC, not the EventTime argument,
            // which is kept separately.
            this.EventDateTime = DateTime.UtcNow;
            // The base EventType mirrors the type number, so both hold the same value.
            this.EventType = EventTypeID;
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "FFRSmartShelfEvent"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string xml = "";

                xml += base.XMLStringInternal;

                // Only a positive type number writes the details; the default -1, or 0, gives just
                // <FFRSmartShelfEvent />.
                if (this.m_EventTypeID > 0)
                {
                    // DateTime values are concatenated through ToString(), so their text follows
                    // the current culture's date format.
                    xml += "<StartRecord>" + this.m_StartRecord + "</StartRecord>";
                    xml += "<EndRecord>" + this.m_EndRecord + "</EndRecord>";
                    xml += "<EventTime>" + this.m_EventTime + "</EventTime>";
                    xml += "<EventTypeID>" + this.m_EventTypeID + "</EventTypeID>";
                    // Only the description and the source address pass through XMLFriendlyString;
                    // the other values are written as they stand.
                    xml += "<EventDescription>" + XMLHelper.XMLFriendlyString(this.m_EventDescription) + "</EventDescription>";
                    xml += "<EventSourceIP>" + XMLHelper.XMLFriendlyString(this.m_EventSourceIP) + "</EventSourceIP>";
                }
                else
                {
                    xml += "<FFRSmartShelfEvent />";
                }

                return xml;
            }
        }
    }
}
