/*
 * Holds the identity and timing data shared by recorder-related objects: a GUID, serial number,
 * creation instant, offset to local time, time-zone id and an options-support flag. The
 * constructors fill the time zone from the machine, and the two-argument one clears a GUID that
 * fails the round-trip check in HVRGuidOK. Several values are stored in one form and exposed in
 * another, such as the creation time as UTC ticks and the options flag as 0 or 1, and
 * XmlSerializer and DataContract see only those exposed forms. XMLStringInternal builds a
 * hand-written fragment from the same fields for subclasses to extend.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// KnownType lists the subclasses that DataContract serialization may meet where an HVRBase is
    /// declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(HVROptions))]
    [KnownType(typeof(HVRDriveInfo))]
    [KnownType(typeof(HVRUsage))]
    [KnownType(typeof(HVRSiteInfo) )]
    [KnownType(typeof(HVRecorderUsers))]
    [KnownType(typeof(HVRCameraUsage))]
    [XmlRoot("HVRBASE")]
    public class HVRBase : BelriMexXMLBase
    {
        #region Constructors
        public HVRBase()
        {
            // Field initializers run first and leave the id empty, so this always fills in the
            // machine's local time-zone id.
            if (this._timeZoneID == "")
            {
                this._timeZoneID = TimeZoneInfo.Local.Id;
            }
        }

        public HVRBase(string hvrguid, string hvrSerialNumber)
        {
            if (this._timeZoneID == "")
            {
                this._timeZoneID = TimeZoneInfo.Local.Id;
            }

            this._hvrGUID = hvrguid;
            // A null GUID, or one that fails HVRGuidOK's round-trip, is stored as empty. Null is
            // caught there because the HVRGuid getter throws on it inside HVRGuidOK's catch.
            if (!this.HVRGuidOK)
            {
                this._hvrGUID = "";
            }
            this.SerialNumber = hvrSerialNumber;
        }

        public HVRBase(HVRBase h)
        {
            if (this._timeZoneID == "")
            {
                this._timeZoneID = TimeZoneInfo.Local.Id;
            }
            // Copies go through the setters, so the serial is trimmed and the GUID trimmed and
            // upper-cased. Unlike the two-argument constructor, the GUID is not validated here,
            // and the creation time stays the new object's own.
            this.TimeZoneID = h.TimeZoneID;
            this.MinToLocal = h.MinToLocal;
            this.HVRGuid = h.HVRGuid;
            this.SerialNumber = h.SerialNumber;
            this.IsOptionsToCentralSupported = h.IsOptionsToCentralSupported;
        }
        #endregion

        #region Private Memebers
        private string _hvrGUID = "";
        private string _serialNumber = "";
        private DateTime _createdUTC = DateTime.UtcNow;
        private string _timeZoneID = "";
        /// <summary>
        /// The rounded difference between two clock reads, in minutes; for example, -300 on a
        /// machine at UTC-5. Rounding absorbs the small gap between the two reads.
        /// </summary>
        private Int32 _minToLocal = (Int32) Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
        private bool _supportOptions = false;
        #endregion

        #region Public Property XML functions (for serialization)
        [DataMember]
        [XmlElement("HVRGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRGuid
        {
            // Normalized on both read and write; a null value makes either accessor throw.
            get { return _hvrGUID.Trim().ToUpper(); }
            set { _hvrGUID = value.Trim().ToUpper(); }
        }

        [DataMember]
        [XmlElement("SERIALNUMBER", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string SerialNumber
        {
            get { return this._serialNumber; }
            set { this._serialNumber = value.Trim(); }
        }

        [DataMember]
        [XmlElement("CREATEUTC", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        public long CreateUTC
        {
            get { return this._createdUTC.Ticks; }
            // Incoming ticks are always treated as UTC, whatever zone produced them.
            set { this._createdUTC = new DateTime(value, DateTimeKind.Utc); }
        }

        [DataMember]
        [XmlElement("MINTOLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public Int32 MinToLocal
        {
            get { return this._minToLocal; }
            set { this._minToLocal = value; }
        }

        [DataMember]
        [XmlElement("TZID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string TimeZoneID
        {
            get { return this._timeZoneID; }
            set 
            {
                this._timeZoneID = value;
            }
        }

        [DataMember]
        [XmlElement("SOPT", Form = XmlSchemaForm.Unqualified, DataType="int")]
        public Int32 SupportOptionINT
        {
            get { return this._supportOptions == false ? 
                            0 : 1;}
            // Any non-zero value turns support on.
            set { this._supportOptions = ((value == 0) ? false : true); }
        }
        #endregion

        #region Public Property NonXML functions (for serialization)
        [XmlIgnore]
        public string TimeZoneName
        {
            get
            {
                string returnValue = "";
                // An empty string is returned both for an unset id and for one the system cannot
                // resolve, since any lookup exception is swallowed.
                if (this.TimeZoneID != "")
                {
                    try
                    {
                        TimeZoneInfo tzo = TimeZoneInfo.FindSystemTimeZoneById(this._timeZoneID);
                        returnValue = tzo.DisplayName;
                    }
                    catch (Exception)
                    {
                        returnValue = "";
                    }
                }

                return returnValue;
            }
        }

        [XmlIgnore]
        public bool HVRGuidOK
        {
            get
            {
                bool returnValue = true;
                try
                {
                    if (this.HVRGuid.Length > 0)
                    {
                        // Guid.ToString gives the hyphenated 36-character form, so input written
                        // in braces or without hyphens parses but fails the comparison and yields
                        // false.
                        Guid g = new Guid(this.HVRGuid);
                        string ret = g.ToString();
                        if (ret.ToUpper() != this.HVRGuid.ToUpper())
                        {
                            returnValue = false;
                        }
                    }
                    else
                    {
                        // An empty GUID is invalid, so the two-argument constructor keeps empty
                        // input empty.
                        returnValue = false;
                    }
                }
                catch
                {
                    returnValue = false;
                }
                return returnValue;
            }
        }

        [XmlIgnore]
        public DateTime CreatedUTC
        {
            get
            {
                return this._createdUTC;
            }
        }

        [XmlIgnore]
        public DateTime CreatedLocal
        {
            get 
            {
                // Adds the stored offset to the UTC instant and relabels the ticks as Local; for
                // example, 12:00 UTC with MinToLocal -300 gives 07:00. The current machine's zone
                // plays no part.
                DateTime d = new DateTime( this._createdUTC.AddMinutes(this._minToLocal ).Ticks, DateTimeKind.Local);
                return d;
            }
        }

        [XmlIgnore]
        public bool IsOptionsToCentralSupported
        {
            get { return this._supportOptions; }
            set { this._supportOptions = value; }
        }

        #endregion

        #region XML functions
        // XML functions
        private string SupportOptionINTXML
        {
            get { return "<SOPT>" + this.SupportOptionINT.ToString() + "</SOPT>"; }
        }
        private string TimeZoneIDXML
        {
            get
            {
                // An empty id is written as a self-closing element rather than an empty open and
                // close pair.
                if (this.TimeZoneID == "")
                {
                    return "<TZID />";
                }
                else
                {
                    string val = XMLHelper.XMLFriendlyString(this.TimeZoneID);
                    return "<TZID>" + val + "</TZID>";
                }
            }
        }

        private string MinToLocalXML
        {
            get { return "<MinToLocal>" + this.MinToLocal.ToString() + "</MinToLocal>"; } 
        }
        private string CreateUTCXML
        {
            get { return "<CreateUTC>" + this.CreateUTC.ToString() + "</CreateUTC>"; }
        }

        private string SerialNumberXML
        {
            get
            {
                if (this.SerialNumber != "")
                {
                    return "<SerialNumber>" + this.SerialNumber + "</SerialNumber>";
                }
                else
                {
                    return "<SerialNumber />";
                }
            }
        }
        private string HVRGuidXML
        {
            get
            {
                if (this._hvrGUID.Trim() == "")
                {
                    return "<HVRGUID />";
                }
                else
                {
                    return "<HVRGUID>" + this.HVRGuid.Trim() + "</HVRGUID>";
                }
            }
        }
        #endregion

        #region Not Exported Member functions (for serialization)
        public override string XMLStringInternal
        {
            get
            {
                // Subclasses prepend this fragment to their own elements, so its element order
                // carries into every derived string.
                return SerialNumberXML +
                    HVRGuidXML +
                    CreateUTCXML +
                    MinToLocalXML +
                    TimeZoneIDXML +
                    SupportOptionINTXML;
            }
        }
        #endregion
    }
}
