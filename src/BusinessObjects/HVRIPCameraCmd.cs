/*
 * Describes one command for an IP camera on a recorder: which camera, which command, and whether
 * to flip the image horizontally or vertically. The command and both flips are held once, as an
 * enum and two bools. The int-typed properties expose them as enum numbers or 0/1 for
 * XmlSerializer and DataContract, while Command, FlipVertical and FlipHorizontal give typed access
 * to the same fields. XMLStringInternal builds a separate hand-written fragment after the base's.
 */
namespace BelriMex.BusinessObjects
{
	using System;
    using System.Data.SqlClient;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Serialization;

    using BelriMex.API.Interfaces.BusinessObjects;
    using BelriMex.API.Interfaces.BusinessObjects.Enums;
    using BelriMex.Utility;    
    
    [DataContract]
    [XmlRoot("HVRIPCAMERACMD")]
	public class HVRIPCameraCmd : BelriMexXMLBase
	{
        #region Class Tag

        public const string CLASS_TAG = "HVRIPCameraCmd";

        #endregion

        #region Properties - XML Serialized

        private HVRIPCameraCmdEnum _command;

        [XmlElement("CMD", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CommandINT
        {
            get { return (int)_command; }
            // An int with no matching member of HVRIPCameraCmdEnum is dropped without error,
            // leaving the previous command in place; on a new object that is the enum's default
            // value.
            set { if (Enum.IsDefined(typeof(HVRIPCameraCmdEnum), value)) _command = General.NumToEnum<HVRIPCameraCmdEnum>(value); }
        }
        private int _cameraIDOnHVR = 0;

        [XmlElement("CAMERAIDONHVR", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int CameraIDOnHVR
        {
            get { return _cameraIDOnHVR; }
            set { _cameraIDOnHVR = value; }
        }
        private string CameraIDOnHVRXML
        {
            get { return "<CameraIDOnHVR>" + CameraIDOnHVR.ToString() + "</CameraIDOnHVR>"; }
        }
        private string CommandINTXML
        {
            get { return "<CMD>" + CommandINT.ToString() + "</CMD>"; }
        }
        private bool _flipHorizontal;

        [XmlElement("FLIPH", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int FlipHorizontalINT
        {
            get
            {
                if (!_flipHorizontal)
                    return 0;
                return 1;
            }
            // Any nonzero value means true, so 5 is stored as true and reads back as 1; only 0 and
            // 1 come back unchanged.
            set { _flipHorizontal = (value == 0) ? false : true; }
        }
        private bool _flipVertical;

        [XmlElement("FLIPV", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int FlipVerticalINT
        {
            get
            {
                if (!_flipVertical)
                    return 0;
                return 1;
            }
            // Same mapping as FlipHorizontalINT: 0 is false, anything else is true.
            set { _flipVertical = (value == 0) ? false : true;  }
        }
        private string FlipVerticalINTXML
        {
            get { return "<FLIPV>" + FlipVerticalINT.ToString() + "</FLIPV>"; }
        }
        private string FlipHorizontalINTXML
        {
            get { return "<FLIPH>" + FlipHorizontalINT.ToString() + "</FLIPH>"; }
        }
        #endregion

        #region Properties - Internal use

        [XmlIgnore]
        public HVRIPCameraCmdEnum Command
        {
            get { return _command; }
            // Shares _command with CommandINT but skips its IsDefined check, so a number cast to
            // the enum is stored as is and later written out as that number.
            set { _command = value; }
        }
        [XmlIgnore]
        public bool FlipVertical
        {
            get { return _flipVertical; }
            set { _flipVertical = value; }
        }
        [XmlIgnore]
        public bool FlipHorizontal
        {
            get { return _flipHorizontal; }
            set { _flipHorizontal = value; }
        }
        [XmlIgnore]
        public override string XMLClassTag 
        {
            get { return CLASS_TAG; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            // Order after the base fragment is camera id, command, vertical flip, horizontal flip;
            // all four are plain numbers, so none goes through escaping.
            get { return base.XMLStringInternal + CameraIDOnHVRXML + CommandINTXML + FlipVerticalINTXML + FlipHorizontalINTXML; }
        }
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRIPCameraCmd; }
        }

        #endregion
    }
}
