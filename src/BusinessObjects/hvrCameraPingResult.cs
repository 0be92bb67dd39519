/*
 * Presents a camera command result as a ping result, adding a local-time view of its inherited
 * tick count and a success test on its return code; its hand-built XML is the base class output
 * unchanged.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("HVRCAMERAPINGRESULT")]
    public class HVRCameraPingResult : HVRCameraCMDResult
    {
        [XmlIgnore]
        public DateTime PingDateTimeHVRLocal
        {
            // Builds a DateTime from the inherited tick count, so its Kind is Unspecified; the
            // setter stores value.Ticks without any time-zone conversion.
            get
            {
                return new DateTime(HVRLocalDateTimeTicks);
            }
            set
            {
                HVRLocalDateTimeTicks = value.Ticks;
            }
        }

        // Non-Serializing methods

        [XmlIgnore]
        public bool IsPingOK
        {
            // A return code of zero means success; any other value, negative included, reports a
            // failed ping.
            get
            {
                return (RetCodeINT == 0);
            }
        }

        /// <summary>
        /// Returns the Tag name for this HVR object
        /// </summary>
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "HVRCameraPingResult";
            }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                return base.XMLStringInternal;
            }
        }

        // Object for Identifying HVR object without knowing type explicitly
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.HVRCameraPingResult;
            }
        }

        public HVRCameraPingResult()
            : base()
        {
        }
    }
}
