/*
 * Holds one data-mining record for a camera on an HVR: a GUID, a camera id, UTC start and end
 * times, a minute offset to local time, and a zone, bucket, category, report type and two integer
 * values. The same state is exposed twice: once through attributed properties for XmlSerializer
 * and DataContract, and once through the hand-built XMLStringInternal string, which is assembled
 * from private per-field fragments. The UTC times live in two DateTime fields that the tick, local
 * and UTC properties all read and write, so setting any one of them changes the others.
 * Constructors copy fields from a DMReportCentral and accept an HVR GUID only if
 * BelriMexUtil.GuidISOK passes.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("DATAMININGCENTRAL")]
    public class DataMiningCentral : BelriMexXMLBase
    {
        /// <summary>
        /// Constructors assign this field directly and bypass the setter, so the getter's own Trim
        /// and ToUpper are what normalise those values; for example, " ab-cd " reads back as
        /// "AB-CD" whichever path stored it.
        /// </summary>
        private string _hvrGUID = "";
        [DataMember]
        [XmlElement("HVRGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRGuid
        {
            get
            {
                return _hvrGUID.Trim().ToUpper();
            }
            set
            {
                _hvrGUID = value.Trim().ToUpper();
            }
        }
        private int _cameraIDOnHVR;
        [XmlElement("CAMERAIDONHVR", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraIDOnHVR
        {
            get
            {
                return _cameraIDOnHVR;
            }
            set 
            {
                _cameraIDOnHVR = value;
            }
        }

        /// <summary>
        /// DateTime.MinValue marks an unset start. StartTimeLocal checks for it and returns
        /// MinValue instead of shifting it. StartTicks exposes the same instant as a raw tick
        /// count, and its setter stamps DateTimeKind.Utc.
        /// </summary>
        DateTime _utcStartTime = DateTime.MinValue;
        [DataMember]
        [XmlElement("STARTTICKS", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        public long StartTicks
        {
            get
            {
                return _utcStartTime.Ticks;
            }
            set
            {
                _utcStartTime = new DateTime(value, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Same convention as the start time: MinValue means unset, and EndTicks and EndTimeLocal
        /// both read and write this field.
        /// </summary>
        DateTime _utcEndTime = DateTime.MinValue;
        [XmlElement("ENDTICKS", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public long EndTicks
        {
            get
            {
                return _utcEndTime.Ticks;
            }
            set
            {
                _utcEndTime = new DateTime(value, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Defaults to the host's current offset from UTC in whole minutes, taken at construction;
        /// a host at UTC-5 gives -300. Math.Round absorbs the tiny gap between the two clock reads.
        /// Deserialized or explicitly set values replace it, and the local-time properties use
        /// whatever value is present.
        /// </summary>
        private int _minToLocal = (int)Math.Round((DateTime.Now - DateTime.UtcNow).TotalMinutes);
        [DataMember]
        [XmlElement("MINTOLOCAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinToLocal
        {
            get
            {
                return _minToLocal;
            }
            set 
            {
                _minToLocal = value;
            }
        }
        
        private string _zoneName = "";
        [XmlElement("ZONE", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ZoneName
        {
            get
            {
                return _zoneName;
            }
            set
            {
                _zoneName = value.Trim();
            }
        }
        /// <summary>
        /// The default is non-empty, so a record whose bucket is never set still carries
        /// "__default" in both serialized forms.
        /// </summary>
        private string _bucketDesc = "__default";
        [XmlElement("BUCKET", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string BucketDescription
        {
            get
            {
                return _bucketDesc;
            }
            set 
            {
                _bucketDesc = value.Trim();
            }
        }
        private int _myValue = 0;
        [DataMember]
        [XmlElement("DMVAL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int DMValue
        {
            get 
            {
                return _myValue;
            }
            set 
            {
                _myValue = value;
            }
        }
        private int _myValue2 = 0;
        [XmlElement("DMVAL2", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int DMValue2
        {
            get
            {
                return _myValue2;
            }
            set
            {
                _myValue2 = value;
            }
        }
        string DMValue2XML
        {
            get
            {
                return "<DMVAL2>" + DMValue2.ToString() + "</DMVAL2>";
            }
        }
        private string _dmCategory = "";
        [DataMember]
        [XmlElement("DMCAT", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string Category
        {
            get
            {
                return _dmCategory;
            }
            set
            {
                _dmCategory = value.Trim();
            }
        }
        /// <summary>
        /// The hand-built tag is &lt;DMCat&gt;, not the DMCAT that XmlSerializer uses. String
        /// fragments pass through XMLHelper.XMLFriendlyString, while numeric fragments use plain
        /// ToString.
        /// </summary>
        string CategoryXML
        {
            get
            {
                return "<DMCat>" + XMLHelper.XMLFriendlyString(Category) + "</DMCat>";
            }
        }
        private string _reportType = "";
        [DataMember]
        [XmlElement("REPORTTYPE", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ReportType
        {
            get
            {
                return _reportType;
            }
            set
            {
                _reportType = value.Trim();
            }
        }
        string ReportTypeXML
        {
            get
            {
                return "<ReportType>" + XMLHelper.XMLFriendlyString(ReportType) + "</ReportType>";
            }
        }

        /// <summary>
        /// Derived by adding MinToLocal minutes to the UTC start. For example, UTC 15:00 with
        /// MinToLocal -300 reads as 10:00, and the setter applies the inverse, so assigning 10:00
        /// stores 15:00. An unset start reads back as MinValue rather than being shifted.
        /// </summary>
        [XmlIgnore]
        public DateTime StartTimeLocal
        {
            get
            {
                if (_utcStartTime != DateTime.MinValue)
                    return _utcStartTime.AddMinutes(MinToLocal);
                return DateTime.MinValue;
            }
            set
            {
                _utcStartTime = value.AddMinutes((MinToLocal * -1));
            }
        }

        /// <summary>
        /// Same conversion as StartTimeLocal, applied to the end-time field.
        /// </summary>
        [XmlIgnore]
        public DateTime EndTimeLocal
        {
            get
            {
                if (_utcEndTime != DateTime.MinValue)
                    return _utcEndTime.AddMinutes(MinToLocal);
                return DateTime.MinValue;
            }
            set
            {
                _utcEndTime = value.AddMinutes((MinToLocal * -1));
            }
        }

        /// <summary>
        /// Writes the backing field directly, so the assigned value keeps its own DateTimeKind,
        /// whereas the StartTicks setter forces Utc.
        /// </summary>
        [XmlIgnore]
        public DateTime StartTimeUTC 
        {
            get 
            {
                return _utcStartTime;
            }
            set 
            {
                _utcStartTime = value;
            }
        }
        
        [XmlIgnore]
        public DateTime EndTimeUTC
        {
            get 
            {
                return _utcEndTime;
            }
            set 
            {
                _utcEndTime = value;
            }
        }

        /// <summary>
        /// Returns true only for a non-empty value that parses as a Guid and equals the canonical
        /// hyphenated Guid.ToString() form once both are upper-cased. A braced or hyphen-less
        /// string therefore parses but fails the comparison. Unparsable text throws inside the try
        /// and yields false.
        /// </summary>
        [XmlIgnore]
        public bool HVRGuidOK
        {
            get
            {
                bool bRet = true;
                try
                {
                    if (HVRGuid.Length > 0)
                    {
                        System.Guid g = new Guid(HVRGuid);
                        string sGuid = g.ToString();
                        if (sGuid.ToUpper() != HVRGuid.ToUpper())
                            bRet = false;
                    }
                    else
                        bRet = false;
                }
                catch 
                {
                    bRet = false;
                }
                return bRet;
            }
        }

        /// <summary>
        /// An empty GUID produces a self-closing element; otherwise the value is written as the
        /// normalised getter returns it.
        /// </summary>
        string HVRGuidXML
        {
            get
            {
                if (_hvrGUID.Trim() == "")
                    return "<HVRGUID />";
                
                return "<HVRGUID>" + HVRGuid.Trim() + "</HVRGUID>";
            }
        }
        
        string CameraIDOnHVRXML
        {
            get
            {
                return "<CameraIDOnHVR>" + CameraIDOnHVR.ToString() + "</CameraIDOnHVR>";
            }
        }
        string StartTicksXML
        {
            get
            {
                return "<StartTicks>" + StartTicks.ToString() + "</StartTicks>";
            }
        }
        string EndTicksXML
        {
            get
            {
                return "<EndTicks>" + EndTicks.ToString() + "</EndTicks>";
            }
        }
        string MinToLocalXML
        {
            get
            {
                return "<MinToLocal>" + MinToLocal.ToString() + "</MinToLocal>";
            }
        }
        string ZoneNameXML
        {
            get
            {
                return "<Zone>" + XMLHelper.XMLFriendlyString(ZoneName) + "</Zone>";
            }
        }
        string BucketDescriptionXML
        {
            get
            {
                return "<Bucket>" + XMLHelper.XMLFriendlyString(BucketDescription) + "</Bucket>";
            }
        }
        string DMValueXML
        {
            get
            {
                return "<DMVal>" + DMValue.ToString() + "</DMVal>";
            }
        }
      

        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "DataMiningCentral";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Concatenates the fragments in a fixed order, so reordering this expression
                // changes the element order of the produced XML. MinToLocal is written alongside
                // the raw tick counts, so the offset travels with the UTC times.
                return HVRGuidXML + CameraIDOnHVRXML + StartTicksXML + EndTicksXML + MinToLocalXML + ZoneNameXML + BucketDescriptionXML + DMValueXML + DMValue2XML + CategoryXML + ReportTypeXML;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.DataMiningCentral;
            }
        }

        /// <summary>
        /// Leaves every field at its initializer, including MinToLocal taken from the host clock.
        /// </summary>
        public DataMiningCentral()
        {
        }
        /// <summary>
        /// A GUID that fails BelriMexUtil.GuidISOK is dropped without error and leaves the empty
        /// default, while the camera id is always stored.
        /// </summary>
        public DataMiningCentral(string hvr_guid, int camera_id)
        {
            if (BelriMexUtil.GuidISOK(hvr_guid))
                _hvrGUID = hvr_guid;
            _cameraIDOnHVR = camera_id;
        }
        /// <summary>
        /// The string fields go through their trimming setters, while the camera id and UTC times
        /// are copied into the backing fields directly. MinToLocal and the HVR GUID are not taken
        /// from the report, so MinToLocal stays at this host's offset.
        /// </summary>
        public DataMiningCentral(DMReportCentral report_data)
        {
            _cameraIDOnHVR = report_data.CameraIDOnHVR;
            ZoneName = report_data.ZoneName;
            BucketDescription = report_data.BucketDescription;
            DMValue = report_data.DMValue;
            _utcEndTime = report_data.EndTimeUTC;
            _utcStartTime = report_data.StartTimeUTC;
            Category = report_data.Category;
            DMValue2 = report_data.DMValue2;
            ReportType = report_data.ReportType;
        }
        /// <summary>
        /// Performs the same copy as the single-argument overload, then stores the HVR GUID only if
        /// it passes GuidISOK.
        /// </summary>
        public DataMiningCentral(DMReportCentral report_data, string hvr_guid)
        {
            _cameraIDOnHVR = report_data.CameraIDOnHVR;
            ZoneName = report_data.ZoneName;
            BucketDescription = report_data.BucketDescription;
            DMValue = report_data.DMValue;
            _utcEndTime = report_data.EndTimeUTC;
            _utcStartTime = report_data.StartTimeUTC;
            Category = report_data.Category;
            DMValue2 = report_data.DMValue2;
            ReportType = report_data.ReportType;
            if (BelriMexUtil.GuidISOK(hvr_guid))
                _hvrGUID = hvr_guid;
        }

    }
}
