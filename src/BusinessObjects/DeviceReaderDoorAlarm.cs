/*
 * Describes a door-alarm device reader that adds one on/off setting, whether to send the door
 * alarm, to the reader data from DeviceReaderBase. The flag is held as a bool and shown as an int
 * for XML, and XMLStringInternal appends it after the base fragment.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("DEVICEREADERDOORALARM")]
    public class DeviceReaderDoorAlarm : DeviceReaderBase
    {
        /// <summary>
        /// Defaults to on, so a reader read from XML without a SENDDOORALARM element sends door
        /// alarms.
        /// </summary>
        private bool _sendDoorAlarm = true;

        public DeviceReaderDoorAlarm()
        {
            // Sets the inherited reader kind at construction, so every instance carries
            // ReaderDoorAlarm without the caller setting it.
            DeviceReaderTypeE = DeviceReaderTypeEnum.ReaderDoorAlarm;
        }

        /// <summary>
        /// Integer view of the flag for serialization: true reads as 1 and false as 0. On write
        /// only 0 turns it off, so 5 or -1 both read back as 1.
        /// </summary>
        [XmlElement("SENDDOORALARM", Form=XmlSchemaForm.Unqualified, DataType="int")]
        public int SendDoorAlarmINT
        {
            get
            {
                if (this._sendDoorAlarm)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (value == 0)
                {
                    this._sendDoorAlarm = false;
                }
                else
                {
                    this._sendDoorAlarm = true;
                }
            }

        }

        [XmlIgnore()]
        public bool SendDoorAlarm
        {
            get { return this._sendDoorAlarm; }
            set { this._sendDoorAlarm = value; }
        }

        #region BelriMex XML Base

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // The element goes after the base fragment, e.g. the base output followed by
                // <SendDoorAlarm>1</SendDoorAlarm> when the flag is on.
                string retVal = base.XMLStringInternal + SendDoorAlarmINTXML;

                return retVal;
            }
        }

        private string SendDoorAlarmINTXML
        {
            get
            {
                return "<SendDoorAlarm>" + this.SendDoorAlarmINT.ToString() + "</SendDoorAlarm>";
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "DeviceReaderDoorAlarm"; }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.DeviceReaderDoorAlarm; }
        }

        #endregion
    }
}
