/*
 * Carries a restart command for an HVR identified by GUID, together with a version number, a
 * restart flag and admin credentials. It can be serialized through the XmlSerializer attributes or
 * through the hand-built XMLStringInternal string. The GUID is normalized to trimmed upper case on
 * both set and get. The restart flag is stored as a bool behind an int wire property. The
 * hand-built string appends its elements after the base class content in a fixed order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using BelriMex.Utility;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRootAttribute(ElementName = "HVRRESTART")]
    public class HVRRestart : BelriMexXMLBase
    {
        private string _hvrGUID = "";
        private bool _restartHVR;
        private int _hvrRestartVersion;
        private string _adminUserName = "";
        private string _adminPassword = "";

        [DataMember]
        [XmlElement("HVRGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRGuid
        {
            get { return this._hvrGUID.Trim().ToUpper(); }
            // Normalizing in the setter means a null value throws here, because Trim is called on
            // it.
            set { this._hvrGUID = value.Trim().ToUpper(); }
        }

        [DataMember]
        [XmlElement("VER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int HVRRestartVersion
        {
            get { return this._hvrRestartVersion; }
            set { this._hvrRestartVersion = value; }
        }

        [DataMember]
        [XmlElement("RESTARTSYSTEM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int RestartHVRINT
        {
            get
            {
                if (_restartHVR)
                    return 1;
                return 0;
            }
            // Any non-zero int means restart; the getter emits only 0 or 1.
            set { _restartHVR = value == 0 ? false : true; }
        }

        [DataMember]
        [XmlElement("ADMINUSER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string AdminUserName
        {
            get { return _adminUserName; }
            // Only the user name is trimmed; the password below is stored exactly as given.
            set { _adminUserName = value.Trim(); }
        }

        [DataMember]
        [XmlElement("ADMINPASS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string AdminPasswordEncrypted
        {
            get { return _adminPassword; }
            set
            {
                _adminPassword = value;
            }
        }

        public HVRRestart()
        {
        }

        public HVRRestart(HVRRestart copyMe)
        {
            // Copying through the setters reapplies trimming and upper-casing, which leaves values
            // that are already normalized unchanged.
            this.HVRGuid = copyMe.HVRGuid;
            this.IsRestartHVR = copyMe.IsRestartHVR;
            this.HVRRestartVersion = copyMe.HVRRestartVersion;
            this.AdminUserName = copyMe.AdminUserName;
            this.AdminPasswordEncrypted = copyMe.AdminPasswordEncrypted;
        }

        [XmlIgnore]
        public bool IsRestartHVR
        {
            get { return this._restartHVR; }
            set { this._restartHVR = value; }
        }
        [XmlIgnore]
        public bool HVRGuidIsOK
        {
            get { return General.GuidISOK(this.HVRGuid); }
        }

        public string AdminUserNameXML
        {
            get
            {
                // A blank or whitespace-only name becomes a self-closing AdminUser element. Other
                // values pass through XMLHelper.XMLFriendlyString before being wrapped.
                if (this.AdminUserName.Trim() == "")
                    return "<AdminUser />";

                return "<AdminUser>" + XMLHelper.XMLFriendlyString(this.AdminUserName) + "</AdminUser>";
            }
        }

        public string AdminPasswordXML
        {
            get
            {
                if (this.AdminPasswordEncrypted.Trim() == "")
                    return "<AdminPass />";

                return "<AdminPass>" + XMLHelper.XMLFriendlyString(this.AdminPasswordEncrypted) + "</AdminPass>";
            }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRRestart"; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The order is base content, HVRGUID, VER, RestartSystem, AdminUser, then
                // AdminPass. Several hand-built names, such as RestartSystem, differ in case from
                // their XmlElement names.
                return base.XMLStringInternal + HVRGuidXML + HVRRestartVersionXML + RestartHVRINTXML + AdminUserNameXML + AdminPasswordXML;
            }
        }

        [XmlIgnore]
        public override API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRRestart; }
        }

        private string HVRGuidXML
        {
            get
            {
                if (_hvrGUID.Trim() == "")
                    return "<HVRGUID />";

                // The GUID is written without the XMLFriendlyString step that the credentials go
                // through.
                return "<HVRGUID>" + this.HVRGuid.Trim() + "</HVRGUID>";
            }
        }

        private string HVRRestartVersionXML
        {
            get { return "<VER>" + this.HVRRestartVersion.ToString() + "</VER>"; }
        }

        private string RestartHVRINTXML
        {
            get { return "<RestartSystem>" + this.RestartHVRINT.ToString() + "</RestartSystem>"; }
        }

    }
}
