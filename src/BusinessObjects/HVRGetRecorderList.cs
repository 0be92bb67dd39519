/*
 * Carries the central account user name, password and company name used to ask for a recorder
 * list, in two serialized shapes: attribute-driven members for XmlSerializer and DataContract, and
 * a hand-built XML fragment from XMLStringInternal. CentralLogin derives from it, and KnownType
 * lets a data-contract serializer accept that subtype where this type is declared. IsRequestValid
 * checks only the user name and company; the password is carried but not checked.
 */
namespace BelriMex.BusinessObjects
{
    using System;
    using System.Data.SqlClient;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    using BelriMex.API.Interfaces.BusinessObjects;
    using BelriMex.API.Interfaces.BusinessObjects.Enums;
    using BelriMex.Utility;

    [XmlRoot("HVRGETRECLIST")]
    [DataContract]
    [KnownType(typeof(CentralLogin))]
    public class HVRGetRecorderList : BelriMexXMLBase
	{
		private string _userName = "";
		private string _password = "";
		private string _companyName = "";

        #region Properties - XML Serialized
        
        [XmlElement("USR", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
        public string CentralUserName
		{
			get	{ return _userName;  }
			// Trimmed on set, unlike the password and company name, which are stored exactly as
			// given; a null value throws on Trim.
			set	{ _userName = value.Trim(); }
		}
		
		[XmlElement("PWD", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
        public string CentralPassword
		{
			get	{ return _password; }
			set	{  _password = value;  }
		}
		
		[XmlElement("CO", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
        public string CompanyName
		{
			get	{ return _companyName; }
			set	{ _companyName = value; }
		}

        #endregion

        #region Constructors
        public HVRGetRecorderList()
        {
        }

        /// <summary>
        /// With no explicit base call, the base part is built by its parameterless constructor, so
        /// only these three fields carry over from copyMe.
        /// </summary>
        public HVRGetRecorderList(HVRGetRecorderList copyMe)
        {
            CompanyName = copyMe.CompanyName;
            CentralUserName = copyMe.CentralUserName;
            CentralPassword = copyMe.CentralPassword;
        }
        #endregion
        #region Public methods
        public bool IsRequestValid()
		{
			// A fresh instance holds empty strings, so it fails here until a user name is set.
			if( this.CentralUserName.Trim() == "")
				return false;
			
			// Company name is trimmed here because its setter does not trim, so a value of only
			// spaces fails too; a null company throws.
			if( this.CompanyName.Trim() == "")
				return false;
			
			return true;
		}
        #endregion
        #region Properties - Internal use

        [XmlIgnore]
		public override string XMLClassTag
		{
			get	{ return "HVRGetRecList"; }
        }

        [XmlIgnore]
		public override string XMLStringInternal
		{
			get
			{ 
				// Each value is escaped through XMLFriendlyString before being wrapped, and the
				// elements follow the base fragment in the order USR, PWD, CO.
				return 	base.XMLStringInternal +
					CentralUserNameXML + 
					CentralPasswordXML + 
					CompanyNameXML;
            }
		}

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRGetRecorderList; }
        }

        #endregion

        #region XML private properties
        
        private string CentralUserNameXML
		{
			get	{ return "<USR>" + XMLHelper.XMLFriendlyString(this.CentralUserName) + "</USR>";}
		}
		
		private string CentralPasswordXML
		{
			get	{ return "<PWD>" + XMLHelper.XMLFriendlyString(this.CentralPassword) + "</PWD>";}
		}
		private string CompanyNameXML
		{
			get	{ return "<CO>" + XMLHelper.XMLFriendlyString(this.CompanyName) + "</CO>";}
		}
        #endregion
    }
}
