/*
 * Holds reader configuration: a container-wide heartbeat value plus a list of DeviceReaderRow
 * entries. Each row carries a reader's address, port, credentials, IDs and timing settings.
 * XmlSerializer reads and writes the upper-case element names, with booleans exposed as 0/1
 * integers. XMLStringInternal writes a separate mixed-case form in which each row's inner XML is
 * wrapped in a Reader element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// Container for all readers. Its heartbeat default of 60 seconds is separate from each row's
    /// HeartbeatSeconds, whose default is 74.
    /// </summary>
    [XmlRoot("READERS")]
    public class DeviceReader : BelriMexXMLBase
    {

        private ArrayList listReaders = null;
        private int _ciReaderHeartbeatSeconds = 60;

        public DeviceReader()
            : base()
        {
            listReaders = new ArrayList();

        }

        [XmlElement("CIREADERHEARTBEATSECONDS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CIReaderHeartbeatSeconds
        {
            set
            {
                _ciReaderHeartbeatSeconds = value;
            }
            get
            {
                return _ciReaderHeartbeatSeconds;
            }
        }

        /// <summary>
        /// The setter ignores null and otherwise replaces the list; the getter returns a new array
        /// each time.
        /// </summary>
        [XmlElement("READER")]
        public DeviceReaderRow[] DeviceReaderRows
        {
            set
            {
                if (value == null) return;

                DeviceReaderRow[] arr = value;
                listReaders.Clear();
                foreach (DeviceReaderRow row in arr)
                {
                    listReaders.Add(row);
                }
            }
            get
            {
                DeviceReaderRow[] r = new DeviceReaderRow[listReaders.Count];
                listReaders.CopyTo(r);
                return r;
            }
        }

        /// <summary>
        /// Appends without any duplicate check and returns the new index.
        /// </summary>
        public int AddDeviceReaderRow(DeviceReaderRow dr)
        {
            return listReaders.Add(dr);
        }


        #region XML Stuff

        private string CIReaderHeartbeatSecondsXML
        {
            get
            {
                return "<CIReaderHeartbeatSeconds>" + _ciReaderHeartbeatSeconds.ToString() + "</CIReaderHeartbeatSeconds>";
            }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {


                // Output starts with the heartbeat element and then one Reader element per row.
                // For example, two rows give CIReaderHeartbeatSeconds followed by two Reader
                // elements, while no rows give a single <Reader />.
                string dt = CIReaderHeartbeatSecondsXML;

                if (listReaders.Count > 0)
                {

                    foreach (DeviceReaderRow dr in DeviceReaderRows)
                    {
                        dt += "<Reader>";
                        dt += dr.XMLStringInternal;
                        dt += "</Reader>";
                    }
                }
                else
                {
                    dt += "<Reader />";
                }

                return dt;

            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "Readers";
            }
        }

        [XmlIgnore()]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.DeviceReader;
            }
        }


        #endregion
    }

    /// <summary>
    /// One reader's settings. Strings are stored as assigned and trimmed each time they are read,
    /// and the two flags are held as bools behind 0/1 integer properties.
    /// </summary>
    public class DeviceReaderRow : DeviceReaderBase
    {
        private string _readerAddress = "";
        private string _encryptionKey = "";
        private string _userName = "";
        private string _password = "";
        private int _readerTypeID = 0;
        private int _readerPort = 0;
        private int _readerID = 0;
        private bool _deleteReader = false;
        private int _heartbeatSeconds = 74;
        private int _MinutesBetweenReaderTimeSync = 3;  //this is how long it takes for the CI Device to actually acknowledge that
        //the time changed
        private int _secondsBetweenEventQuery = 300; //how many seconds between getting Events from the Device
        private bool _sendDoorAlarm = true; //for when door is held or forced


        public DeviceReaderRow()
            : base()
        {

            // The default constructor, like the full one, marks the row as ReaderFull.
            this.DeviceReaderTypeE = DeviceReaderTypeEnum.ReaderFull;
        }

        /// <summary>
        /// Values pass through the property setters, so the time sync clamp and the other setter
        /// rules apply here too.
        /// </summary>
        public DeviceReaderRow(string reader_address, string encryption_key,
                                string user_name, string pass,
                                int reader_type_id, int reader_port_number,
                                string reader_guid, int reader_id)
            : base()
        {
            ReaderAddress = reader_address;
            EncryptionKey = encryption_key;
            UserName = user_name;
            Password = pass;
            ReaderTypeID = reader_type_id;
            ReaderPortNumber = reader_port_number;
            ReaderGUID = reader_guid;
            ReaderID = reader_id;

            this.DeviceReaderTypeE = DeviceReaderTypeEnum.ReaderFull;
        }


        /// <summary>
        /// The raw value is kept and trimmed on every read. Setting null makes this getter throw,
        /// so it must not be null.
        /// </summary>
        [XmlElement("READERADDRESS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string ReaderAddress
        {
            set
            {
                _readerAddress = value;
            }
            get
            {
                return _readerAddress.Trim();
            }
        }

        [XmlElement("READERPORT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ReaderPortNumber
        {
            set
            {
                _readerPort = value;
            }
            get
            {
                return _readerPort;
            }
        }

        [XmlElement("ENCRYPTIONKEY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string EncryptionKey
        {
            set
            {
                _encryptionKey = value;
            }
            get
            {
                return _encryptionKey.Trim();
            }
        }

        [XmlElement("USERNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string UserName
        {
            set
            {
                _userName = value;
            }
            get
            {
                return _userName.Trim();
            }
        }

        [XmlElement("PASSWORD", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Password
        {
            set
            {
                _password = value;
            }
            get
            {
                return _password.Trim();
            }
        }

        [XmlElement("READERTYPEID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ReaderTypeID
        {
            set
            {
                _readerTypeID = value;
            }
            get
            {
                return _readerTypeID;
            }
        }


        [XmlElement("READERID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int ReaderID
        {
            set
            {
                _readerID = value;
            }
            get
            {
                return _readerID;
            }
        }


        [XmlElement("HEARTBEATSECONDS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int HeartbeatSeconds
        {
            set
            {
                _heartbeatSeconds = value;

            }
            get
            {
                return _heartbeatSeconds;
            }
        }


        /// <summary>
        /// Any nonzero number means delete, and reading always gives back 1 or 0. For example,
        /// setting 5 stores true and reads back 1.
        /// </summary>
        [XmlElement("DELETEREADER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int DeleteReader
        {
            set
            {
                if (value == 0)
                {
                    _deleteReader = false;
                }
                else
                {
                    _deleteReader = true;
                }
            }
            get
            {
                if (_deleteReader == true)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Stored as given, with no range check; zero or a negative number is kept unchanged.
        /// </summary>
        [XmlElement("EVENTQUERYSECONDS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int EventQuerySeconds
        {
            set
            {
                _secondsBetweenEventQuery = value;
            }
            get
            {
                return _secondsBetweenEventQuery;
            }
        }

        /// <summary>
        /// Values of zero or below are raised to 1, so 0 or -3 become 1. The field's default of 3
        /// does not pass through this setter.
        /// </summary>
        [XmlElement("MINUTESBETWEENREADERTIMESYNC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinutesBetweenReaderTimeSync
        {
            set
            {
                if (value > 0)
                {
                    _MinutesBetweenReaderTimeSync = value;
                }
                else
                {
                    _MinutesBetweenReaderTimeSync = 1;
                }

            }
            get
            {
                return _MinutesBetweenReaderTimeSync;
            }
        }

        /// <summary>
        /// Same 0/1 mapping as DeleteReader: any nonzero value turns the door alarm on.
        /// </summary>
        [XmlElement("SENDDOORALARM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int SendDoorAlarmINT
        {
            set
            {
                if (value == 0)
                {
                    _sendDoorAlarm = false;
                }
                else
                {
                    _sendDoorAlarm = true;
                }
            }
            get
            {
                if (_sendDoorAlarm == true)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        #region XML Stuff

        /// <summary>
        /// An empty value gives a self-closing element. Address, key and user name are inserted as
        /// they are; only the password passes through XMLHelper.XMLFriendlyString.
        /// </summary>
        private string ReaderAddressXML
        {
            get
            {
                if (this.ReaderAddress == "")
                {
                    return "<ReaderAddress />";

                }
                else
                {
                    return "<ReaderAddress>" + this.ReaderAddress + "</ReaderAddress>";
                }
            }
        }

        private string EncryptionKeyXML
        {
            get
            {
                if (this.EncryptionKey == "")
                {
                    return "<EncryptionKey />";

                }
                else
                {
                    return "<EncryptionKey>" + this.EncryptionKey + "</EncryptionKey>";
                }
            }
        }

        private string UserNameXML
        {
            get
            {
                if (this.UserName == "")
                {
                    return "<UserName />";

                }
                else
                {
                    return "<UserName>" + this.UserName + "</UserName>";
                }
            }
        }

        private string PasswordXML
        {
            get
            {
                if (this.Password == "")
                {
                    return "<Password />";

                }
                else
                {
                    return "<Password>" + XMLHelper.XMLFriendlyString(this.Password) + "</Password>";
                }
            }
        }


        private string ReaderTypeIDXML
        {
            get
            {
                return "<ReaderTypeID>" + this.ReaderTypeID.ToString() + "</ReaderTypeID>";

            }
        }


        private string ReaderPortNumberXML
        {
            get
            {
                return "<ReaderPort>" + this.ReaderPortNumber.ToString() + "</ReaderPort>";

            }
        }

        private string ReaderIDXML
        {
            get
            {
                return "<ReaderID>" + this.ReaderID.ToString() + "</ReaderID>";

            }
        }

        private string HeartbeatSecondsXML
        {
            get
            {
                return "<HeartbeatSeconds>" + HeartbeatSeconds.ToString() + "</HeartbeatSeconds>";
            }
        }

        private string DeleteReaderXML
        {
            get
            {
                return "<DeleteReader>" + DeleteReader.ToString() + "</DeleteReader>";
            }
        }

        private string MinutesBetweenReaderTimeSyncXML
        {
            get
            {
                return "<MinutesBetweenReaderTimeSync>" + MinutesBetweenReaderTimeSync.ToString() + "</MinutesBetweenReaderTimeSync>";
            }
        }

        private string EventQuerySecondsXML
        {
            get
            {
                return "<EventQuerySeconds>" + _secondsBetweenEventQuery.ToString() + "</EventQuerySeconds>";
            }
        }

        private string SendDoorAlarmINTXML
        {
            get
            {
                return "<SendDoorAlarm>" + this.SendDoorAlarmINT.ToString() + "</SendDoorAlarm>";
            }
        }


        //Note n.b., the XMLStringInternal is what is calling all this stuff!
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string r;
                // Fixed element order after the base content. Note that the port element is named
                // ReaderPort and the door alarm element SendDoorAlarm, unlike the property names.
                r = base.XMLStringInternal +
                        ReaderAddressXML +
                        ReaderPortNumberXML + 
                        EncryptionKeyXML +
                        UserNameXML +
                        PasswordXML +
                        ReaderTypeIDXML +
                        ReaderIDXML +
                        HeartbeatSecondsXML + 
                        DeleteReaderXML + 
                        MinutesBetweenReaderTimeSyncXML +
                        EventQuerySecondsXML +
                        SendDoorAlarmINTXML;
                return r;
            }
        }

        /// <summary>
        /// A bool view of the same field that DeleteReader exposes as 0/1; it is hidden from
        /// XmlSerializer.
        /// </summary>
        [XmlIgnore()]
        public bool DeleteReaderBool
        {
            get
            {
                return _deleteReader;
            }
            set
            {
                _deleteReader = value;
            }
        }

        /// <summary>
        /// A bool view of the field behind SendDoorAlarmINT; changing either one changes both.
        /// </summary>
        [XmlIgnore()]
        public bool SendDoorAlarm
        {
            get
            {
                return _sendDoorAlarm;
            }
            set
            {
                _sendDoorAlarm = value;
            }
        }
        #endregion
    }
}
