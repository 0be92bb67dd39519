/*
 * Turns a POS terminal's data-flow state into a central log entry and into this type's hand-built
 * XML. GetCentralLog reads IsReceivingData to choose the severity and message. It uses the event
 * time and offset only if EventTimeUTC was set. Those two values are marked XmlIgnore and are left
 * out of XMLStringInternal, so they do not travel with the serialized object.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.Utility;


namespace BelriMex.BusinessObjects
{
    [XmlRoot("DVRPOSTERMINALSIGNALLOSS")]
    public class DVRPOSTerminalSignalLoss : HVRTerminalBase
    {
        /// <summary>
        /// DateTime.MinValue means no event time was supplied, and GetCentralLog then keeps the
        /// log's own UtcNow timestamp.
        /// </summary>
        DateTime _eventUTC = DateTime.MinValue;
        int _minToLocal = 0;
        #region CONSTRUCTORS

        public DVRPOSTerminalSignalLoss() { }

        public DVRPOSTerminalSignalLoss(string ternum)
            : base(ternum)
        {
        }

        public DVRPOSTerminalSignalLoss(string ternum, bool isReceivingData)
            : base(ternum)
        {
            this.IsReceivingData = isReceivingData;
        }

        #endregion

        #region FUNCTIONS
        /// <summary>
        /// Example: with terminal "7" and IsReceivingData false, the entry is a Warning reading
        /// "POS Terminal 7 is not receiving data.". When true, it is Informational with the
        /// matching "is receiving data." text.
        /// </summary>
        public CentralLog GetCentralLog()
        {
            
            BelriMex.API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2 logType = API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Informational;
            string logMessage = "";
            string terminalNumber = "";
            // A null or empty terminal number leaves the message with an empty gap, as in "POS
            // Terminal  is receiving data.".
            if (!string.IsNullOrEmpty(this.TerminalNumber))
                terminalNumber = TerminalNumber;

            if (!this.IsReceivingData)
            {
                logType = API.Interfaces.BusinessObjects.Enums.CentralLogTypeEnum2.Warning;
                logMessage = "POS Terminal " + terminalNumber + " is not receiving data.";
            }
            else
                logMessage = "POS Terminal " + terminalNumber + " is receiving data.";
            
            CentralLog cl = new CentralLog(API.Interfaces.BusinessObjects.Enums.CentralLogCategoryEnum2.PosData, logType, logMessage, "POSDataAlert", DateTime.UtcNow, API.Interfaces.BusinessObjects.Enums.HVRLogEntryEnum2.SystemLog);
            // The timestamp and MinutesToLocal are overridden together, and only when a real event
            // time was set; otherwise MinutesToLocal stays at what the CentralLog constructor gave
            // it.
            if (this._eventUTC != DateTime.MinValue)
            {
                cl.EventDateTime = _eventUTC;
                cl.MinutesToLocal = _minToLocal;
            }
            return cl;
        }
        #endregion

        #region PROPERTIES

        [XmlIgnore]
        public DateTime EventTimeUTC
        {
            get { return _eventUTC; }
            set { _eventUTC = value; }
        }

        [XmlIgnore]
        public int MinutesToLocal
        {
            get { return _minToLocal; }
            set { _minToLocal = value; }
        }

        /// <summary>
        /// Defaults to true, so a terminal built without the flag logs as receiving data.
        /// </summary>
        private bool _IsReceivingData = true;
        [XmlElement("ISRECEIVINGDATA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "boolean")]
        [DataMember]
        public bool IsReceivingData
        {
            get { return _IsReceivingData; }
            set { _IsReceivingData = value; }
        }
       
        #endregion

        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "DVRPOSTerminalSignalLoss"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // Appends the flag after the base fields. This hand-built path writes the element as
            // IsReceivingData, while XmlSerializer writes ISRECEIVINGDATA.
            get { return base.XMLStringInternal + IsReceivingDataXML; }
        }

        #endregion

        #region XML FIELDS

        private string IsReceivingDataXML
        {
            // bool.ToString gives "True" or "False", so it is lowered to the "true"/"false" form
            // that xsd:boolean accepts.
            get { return string.Format("<IsReceivingData>{0}</IsReceivingData>", IsReceivingData.ToString().ToLower()); }
        }

        #endregion
    }
}
