/*
 * Represents a request about a stored file on an HVR, identified by a file GUID and an HVR GUID,
 * with a delete flag and an upload URL. GUID text is trimmed and upper-cased on both set and get,
 * the delete flag travels as 0 or 1, and the URL is trimmed on set. The same state is serialized
 * three ways: through DataContract, through the XmlSerializer element names, and through the
 * hand-built XMLStringInternal chain that subclasses extend.
 */
#region Usings

using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

using System.Security.Cryptography;



#endregion

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// The KnownType entries let DataContract serialization accept the two derived request types
    /// where an HVRFileRequest is declared.
    /// </summary>
    [DataContract]
    [KnownType(typeof(HVRFileRequestPrep))]
    [KnownType(typeof(HVRFileRequestNativeResolution))]
    [XmlRootAttribute("HVRFILEREQUEST", Namespace = "", IsNullable = false)]
    public class HVRFileRequest : BelriMexXMLBase
    {
        private string _fileGuid = "";
        private bool _isDelete;
        private string _hvrGUID = "";
        private string _uploadURL = "";


        [DataMember]
        [XmlElement("HVRGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string HVRGuid
        {
            get { return _hvrGUID.Trim().ToUpper(); }
            set { _hvrGUID = value.Trim().ToUpper(); }
        }


        [DataMember]
        [XmlElement("FILEGUID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string FileGuid
        {
            get { return _fileGuid.Trim().ToUpper(); }
            set { _fileGuid = value.Trim().ToUpper(); }
        }



        [DataMember]
        [XmlElement("ISDEL", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int IsDeleteInt
        {
            get { return (_isDelete == true ? 1 : 0); }
            // Any non-zero value means deleted, so 5 reads back as 1.
            set { _isDelete = (value == 0 ? false : true); }
        }

        [DataMember]
        [XmlElement("UPURL", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public String UploadURL
        {
            get { return _uploadURL; }
            // Trimmed on set only; the getter returns the stored text.
            set { _uploadURL = value.Trim(); }
        }


        /// <summary>
        /// Validity is judged by General.GuidISOK on the normalized GUID text.
        /// </summary>
        [XmlIgnore]
        public bool FileGuidIsOK
        {
            get { return BelriMex.Utility.General.GuidISOK(FileGuid); }
        }

        [XmlIgnore]
        public bool HVRGuidIsOK
        {
            get { return BelriMex.Utility.General.GuidISOK(HVRGuid); }
        }

        [XmlIgnore]
        public bool IsDeleted
        {
            get { return _isDelete; }
            set { _isDelete = value; }
        }

        [XmlIgnore]
        public override String XMLClassTag
        { 
            get { return "HVRFileRequest"; }
        }


        [XmlIgnore]
        public override String XMLStringInternal
        {
            // The element order is FileGUID, HVRGUID, IsDEL, UPURL, and subclasses append after
            // UPURL. Only the URL goes through XMLHelper.XMLFriendlyString; the GUIDs are inserted
            // as they are.
            get { return FileGuidXML + HvrGuidXML + IsDeleteIntXML + UploadURLXML; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRFileRequest; }
        }


        private string UploadURLXML
        {
            get { return "<UPURL>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(UploadURL) + "</UPURL>"; }
        } 

        private string IsDeleteIntXML
        {
            get { return "<IsDEL>" + IsDeleteInt.ToString() + "</IsDEL>"; }
        }

        private string FileGuidXML
        {
            get { return "<FileGUID>" + FileGuid + "</FileGUID>"; }
        }

        private string HvrGuidXML
        {
            get { return "<HVRGUID>" + HVRGuid + "</HVRGUID>"; }
        }

        public HVRFileRequest()
            : base()
        {
        }

        /// <summary>
        /// Copies through the public setters, so the values are normalized again; the parameterless
        /// base constructor runs first.
        /// </summary>
        public HVRFileRequest(HVRFileRequest copyMe)
        {
            this.HVRGuid = copyMe.HVRGuid;
            this.FileGuid = copyMe.FileGuid;
            this.IsDeleted = copyMe.IsDeleted;
            this.UploadURL = copyMe.UploadURL;
        }





    }
}
