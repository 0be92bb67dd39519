/*
 * Extends the recorder-list request with the result of a central login: a numeric id that marks
 * the login as accepted when positive, and an error text sent back from the central side. The copy
 * constructor lets the base copy the credentials first and then adds both result fields.
 * XMLStringInternal appends the UAPID and ERS elements after the base's fragment, so the
 * hand-built XML lists base fields, then credentials, then these two.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("CENTRALLOGIN")]
    public class CentralLogin : HVRGetRecorderList
    {
        #region Class Tag

        /// <summary>
        /// Returned by XMLClassTag below.
        /// </summary>
        public const string CLASS_TAG = "CentralLogin";

        #endregion

        #region Variables declaration

        private long _uapid = 0;
        private string _errorString = "";
        #endregion
        #region Constructors
        public CentralLogin()
        {

        }

        public CentralLogin(CentralLogin copyMe)
            : base(copyMe)
        {
            // The base constructor has already copied user name, password and company, so only the
            // two login-result fields are left to copy here.
            this.UAPID = copyMe.UAPID;
            this.ErrorString = copyMe.ErrorString;
        }
        #endregion
        
        #region Properties - XML Serialized
        
        [XmlElement("UAPID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public long UAPID
        {
            get { return _uapid; }
            set { _uapid = value; }
        }
        private string UAPIDXML
        {
            get { return "<UAPID>" + UAPID.ToString() + "</UAPID>"; }
        }
        [XmlElement("ERS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string ErrorString
        {
            get { return _errorString; }
            // Trimmed on the way in, so a whitespace-only error reads back as empty and
            // HasErrorFromCentral stays false; a null value throws on Trim.
            set { _errorString = value.Trim(); }
        }
        private string ErrorStringXML
        {
            get { return "<ERS>" + XMLHelper.XMLFriendlyString(this.ErrorString) + "</ERS>"; }
        }
        #endregion
        #region Properties - Internal use

        [XmlIgnore]
        public bool IsLoginValid
        {
            // Zero, which is the default, and any negative id both count as a failed login.
            get { return this.UAPID > 0; }
        }
        [XmlIgnore]
        public bool HasErrorFromCentral
        {
            get { return this.ErrorString != ""; }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return CLASS_TAG; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The id is a plain number and is written as is, while the error text goes through
                // XMLFriendlyString before being wrapped.
                return base.XMLStringInternal +
                    UAPIDXML + 
                    ErrorStringXML;
            }
        }
        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.CentralLogin; }
        }

        #endregion
    }
}
