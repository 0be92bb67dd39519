/*
 * Holds one HVR user account: a name, a password kept only in encrypted form, admin and system
 * flags, and a change state. The bool and enum values are exposed as ints for XML and
 * data-contract serialization, with bool properties over the same fields for use in code. The
 * plain password goes through HVREncrypt with a fixed in-class key on every read and write. Name
 * comparison ignores case and surrounding spaces, and the XML string is built by hand from
 * per-field element helpers.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
	[XmlRoot("HVRUSERBASEDATA"),DataContract]
	public class HVRUserBaseData : BelriMexXMLBase
	{
		private string _userName = "";
		private string _encryptedPassword="";
		private	HVRUserChangeEnum _userChangeState = HVRUserChangeEnum.NoChange;
		private bool _hvrAdmin = false;
		private bool _hvrSystemAccount = false;

		//This should be an encryption KEY that doesn't change between machines also should be TOP SECRET but Key is only used to
		//obfuscate the password to give it a very little more extra security than storing a PLAIN TEXT password
		private string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";

		#region PUBLIC XML ELEMENTS

		[XmlElement("USR", Form=XmlSchemaForm.Unqualified, DataType= "string"),DataMember]
		public string HVRUserName
		{
			get{return _userName;}
			// Names are trimmed on every set, so comparisons and the USR element never carry
			// leading or trailing spaces; a null value throws.
			set { _userName = value.Trim(); }
		}

		[XmlElement("PWD", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string HVRPasswordEncrypted
		{
			get{return _encryptedPassword;}
			set{_encryptedPassword = value;}
		}

		[XmlElement("ADMIN", Form = XmlSchemaForm.Unqualified, DataType = "int"),DataMember]
		public int HVRAdminINT
		{
			get 
			{
				if (_hvrAdmin)
					return 1;
				else
					return 0;
			}
			set 
			{
				// Any nonzero value sets the flag, so 2 is written back as 1.
				if (value==0)
					_hvrAdmin=false;
				else
					_hvrAdmin=true;
			}
		}

		[XmlElement("SYS", Form = XmlSchemaForm.Unqualified, DataType = "int"),DataMember]
		public int HVRSystemAccountINT
		{
			get 
			{
				if (_hvrSystemAccount)
					return 1;
				else
					return 0;
			}
			set 
			{
				if (value==0)
					_hvrSystemAccount=false;
				else
					_hvrSystemAccount=true;
			}
		}

		[XmlElement("CHANGE", Form = XmlSchemaForm.Unqualified, DataType = "int"),DataMember]
		public int ChangeStateINT
		{
			get{return (int)_userChangeState;}
			set
			{
				// Undefined numbers are ignored and leave the previous state, so an unknown CHANGE
				// value does not fail deserialization.
				if (Enum.IsDefined(typeof(HVRUserChangeEnum), value))
					this._userChangeState = (HVRUserChangeEnum)EnumUtils.NumToEnum<HVRUserChangeEnum>(value);
			}
		}
		#endregion

		#region PUBLIC XML FIELDS

		[XmlIgnore]
		public HVRUserChangeEnum UserChangeState
		{
			get{return _userChangeState;}
			set {_userChangeState = value;}
		}

		[XmlIgnore]
		public bool IsSystemAccount
		{
			get{return _hvrSystemAccount;}
			set{_hvrSystemAccount=value;}
		}

		[XmlIgnore]
		public bool IsAdmin
		{
			get{return _hvrAdmin;}
			set {_hvrAdmin = value;}
		}

		[XmlIgnore]
		public string HVRPasswordDecrypted
		{
			// The plain text is never stored; each get decrypts the stored field and each set
			// replaces it with newly encrypted text.
			get {return HVREncrypt.DecryptIt(_encryptedPassword, ENCRYPTION_KEY);}
			set {_encryptedPassword = HVREncrypt.EncryptIt(value, ENCRYPTION_KEY);}
		}
		#endregion

		//below was set in order to allow superUsers to edit NON-system accounts,  also it prevents a thrashing.
		public bool IsUser(string UserName)
		{
			// Only the argument is trimmed here, which is enough because the stored name is
			// already trimmed on set; a null argument throws.
			if (HVRUserName.ToLower() == UserName.Trim().ToLower())
				return true;
			else
				return false;			
		}

		//this is property check not a Name check
		public bool IsEqualUser(HVRUserBaseData testUser)
		{
			// Compares the flags, the encrypted password text and the name, but not the change
			// state, so two users that differ only in change state count as equal.
			if (IsAdmin != testUser.IsAdmin)
				return false;
			if (IsSystemAccount != testUser.IsSystemAccount)
				return false;
			if (HVRPasswordEncrypted != testUser.HVRPasswordEncrypted)
				return false;
			if (HVRUserName.Trim().ToLower() != testUser.HVRUserName.Trim().ToLower())
				return false;
			//must be able to handle empty userName
			return true;
		}

		#region PUBLIC CONSTRUCTORS

		/// <summary>
		/// Copies through the property setters, including the change state that the four-argument
		/// constructor leaves at NoChange.
		/// </summary>
		public HVRUserBaseData(HVRUserBaseData userdata)
		{
			IsAdmin = userdata.IsAdmin;
			IsSystemAccount = userdata.IsSystemAccount;
			HVRUserName = userdata.HVRUserName;
			HVRPasswordEncrypted = userdata.HVRPasswordEncrypted;
			UserChangeState = userdata.UserChangeState;
		}

		public HVRUserBaseData(string username, string encryptedPassword, bool isadmin, bool issystem)
		{
			IsAdmin = isadmin;
			HVRUserName = username;
			IsSystemAccount = issystem;
			HVRPasswordEncrypted = encryptedPassword;
		}

		//Needed for the server when it called the DataAccess to create this object
		public HVRUserBaseData()
		{
		}
		#endregion

		#region IMPLEMENT base BelriMexXMLBase
		[DataMember]
		public override BelrimexXMLType GetBelriMexXMLType{ get{return BelrimexXMLType.HVRUserBaseData;}}
		
		[XmlIgnore]
		public override string XMLClassTag{get{return typeof(HVRUserBaseData).Name.ToString();}}

		[XmlIgnore]
		public override string XMLStringInternal
		{
			get 
			{
				// Name and password pass through XMLFriendlyString before being wrapped; flags and
				// change state are written as their int forms, so admin true gives
				// <Admin>1</Admin>.
				return HVRUserNameXML + HVRPasswordEncryptedXML + HVRAdminINTXML + HVRSystemAccountINTXML + ChangeStateINTXML;
			}
		}

		private string ChangeStateINTXML {get{return "<Change>" + ChangeStateINT.ToString() + "</Change>";}}
		private string HVRSystemAccountINTXML {get{return "<SYS>" + HVRSystemAccountINT.ToString() + "</SYS>";}}
		private string HVRAdminINTXML {get{return "<Admin>" + HVRAdminINT.ToString() + "</Admin>";}}
		private string HVRPasswordEncryptedXML {get{return "<PWD>" + XMLHelper.XMLFriendlyString(HVRPasswordEncrypted) + "</PWD>";}}
		private string HVRUserNameXML {get{return "<USR>" + XMLHelper.XMLFriendlyString(HVRUserName) + "</USR>";}}
		#endregion
	}
}
