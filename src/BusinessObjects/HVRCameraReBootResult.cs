/*
 * Wraps the result of a camera reboot command by reading inherited fields in a new way: the
 * HVR-local tick count becomes the send time and the integer return code becomes success. Its XML
 * output is the base class's, under its own class tag and type.
 */
using System;
using System.Xml.Serialization;
using BelriMex.BusinessObjects;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRCAMERAREBOOTRESULT")]
    [System.Runtime.Serialization.DataContractAttribute()]
    public class HVRCameraRebootResult : HVRCameraCMDResult
    {
        [XmlIgnore()]
        public DateTime RebootCommandSentTimeHVRLocal
        {
            // Rebuilt from raw ticks, so the DateTime comes back with Kind Unspecified whatever
            // kind was stored.
            get { return new System.DateTime(this.HVRLocalDateTimeTicks); }
            set { this.HVRLocalDateTimeTicks = value.Ticks; }
        }

        [XmlIgnore()]
        public bool IsCameraRebootOK
        {
            get
            {
                // Only a return code of exactly 1 means the reboot succeeded; every other value
                // reads as failure.
                if (this.RetCodeINT == 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get { return "HVRCameraRebootResult"; }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get { return base.XMLStringInternal; }
        }

        [XmlIgnore()]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRCameraRebootResult;
            }
        }

        public HVRCameraRebootResult()
            : base()
        {
        }
    }
}
