/*
 * Extends a software-update record with setup and zip file names, download and install times, a
 * download URL, and enabled and delete flags. Each date and flag is held once and exposed twice:
 * as a string or 0/1 int for XmlSerializer and DataContract, and as a DateTime or bool through the
 * XmlIgnore properties. XMLStringInternal appends its own hand-built elements after the base
 * fragment and writes an empty element when a date is unset.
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

    [XmlRoot("SOFTWAREUPDATE")]
    [DataContract]
    public class SoftwareUpdate : SoftwareUpdateBase
	{
		private string _setupFile = "";
		private DateTime _downloadWhen = DateTime.MinValue;
		private DateTime _installWhen = DateTime.MinValue;
		private string _zipfile = "";
		private bool _enabledOnDVR = false;
		private bool _deleteUpdate = false;
		private string _downloadURL="";

        #region Constructors
		public SoftwareUpdate()
		{
		}

        /// <summary>
        /// Only base fields are copied; every field declared in this class keeps its default.
        /// </summary>
        public SoftwareUpdate(SoftwareUpdateBase softBase)
            :base(softBase)
        {

        }
        #endregion

		#region public properties - XML Serialized

		[XmlElement("SETUPFILE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string SetupFilename
		{
			// Trimmed both on set and on read; a null value throws on Trim.
			get { return _setupFile.Trim(); }
			set { _setupFile = value.Trim(); }
		}
		
		[XmlElement("DNDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string DownloadWhenString
		{
			get 
			{
				// MinValue marks the date as unset and is written as an empty string, not as a
				// date.
				if( _downloadWhen == DateTime.MinValue) 
					return "";
				
				// Written in the sortable format, which the receiver's TryParse reads under any
				// culture.
				return _downloadWhen.ToString("s"); 
			}
			set
			{ 
				// Cleared first, so a blank or unparsable string leaves the date unset instead of
				// keeping the previous one.
				_downloadWhen = DateTime.MinValue;
				if( value.Trim() != "")
				{
					DateTime dt = DateTime.MinValue;
					// A failed TryParse is silent and leaves MinValue.
					bool rv = DateTime.TryParse(value, out dt);
					if( rv == true)
						_downloadWhen = dt;
				}
			}
		}

		[XmlElement("IDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string InstallWhenString
		{
			get 
			{ 
				if( _installWhen == DateTime.MinValue) 
					return "";
				
				// Same sortable pattern, yyyy-MM-ddTHH:mm:ss, as the download date; fractions of a
				// second and the DateTime kind are not written.
				return _installWhen.ToString("s"); 
			}
			set
			{ 
				_installWhen = DateTime.MinValue;
				if( value.Trim() != "")
				{
					DateTime dt = DateTime.MinValue;
					// Parsed under the current culture; a failure leaves the MinValue set just
					// above.
					bool rv = DateTime.TryParse(value, out dt);
					if( rv == true)
						_installWhen = dt;
				}
			}
		}

		[XmlElement("ZIPFILE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string ZipFilename
		{
			get { return _zipfile; }
			set { _zipfile = value.Trim(); }
		}

		[XmlElement("ENABLEDONDVR", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int EnabledOnDVRInt
		{
			get 
			{
				if(	_enabledOnDVR == false) 
					return 0; 

				return 1; 
			}
			// Any nonzero int enables the update and only 0 disables it, so the value reads back
			// as 0 or 1.
			set { if(value == 0) _enabledOnDVR = false; else _enabledOnDVR = true;}
		}

		[XmlElement("DELUPDATE", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
		[DataMember]
		public int DeleteUpdateInt
		{
			get { if(_deleteUpdate == false) return 0; else return 1;}
			// Same 0/nonzero mapping as EnabledOnDVRInt; the flag is shared with UpdateDeleted.
			set	{ if(value == 0) _deleteUpdate = false; else _deleteUpdate = true;}
		}

		[XmlElement("DNURL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
		[DataMember]
		public string DownloadURL
		{
			get { return _downloadURL; }
			set { _downloadURL = value.Trim();}
		}
		#endregion

		#region public properties - Internal use

		[XmlIgnore]
		public bool UpdateDeleted
		{
			get	{ return _deleteUpdate;	}
			set	{ _deleteUpdate = value; }
		}

		[XmlIgnore]
		public bool EnabledOnDVR
		{
			get	{ return _enabledOnDVR; }
			set { _enabledOnDVR = value; }
		}
		
		[XmlIgnore]
		public DateTime DownloadWhen
		{
			get { return _downloadWhen; }
			// No parsing or reset happens here; assigning MinValue makes the string form empty
			// again.
			set	{ _downloadWhen = value; }
		}
		
		[XmlIgnore]
		public DateTime InstallWhen
		{
			get	{ return _installWhen; }
			set	{ _installWhen = value; }
		}
		
		[XmlIgnore]
		public override string XMLClassTag
		{
			get
            {
                return "SoftwareUpdate";
            }
		}

		public override string XMLStringInternal
		{
			get
			{
				// Order after the base: setup file, download date, install date, zip file, enabled
				// flag, delete flag, URL. File names and the URL are escaped through
				// XMLFriendlyString, while dates and flags are written as is.
				return 	base.XMLStringInternal + 
						SetupFileNameXML + 
						DownloadWhenXML + 
						InstallWhenXML + 
						ZipFilenameXML + 
						EnabledOnDVRIntXML + 
						DeleteUpdateIntXML + 
						DownloadURLXML;
			}
		}

        #endregion

        #region Xml private properties
        
        private string DownloadURLXML
		{
			get	{ return "<DNURL>" + XMLHelper.XMLFriendlyString(DownloadURL) + "</DNURL>";	}
		}

		private string DeleteUpdateIntXML
		{
			get { return "<DelUpdate>" + DeleteUpdateInt.ToString() + "</DelUpdate>"; }
		}
		
		private string EnabledOnDVRIntXML
		{
			get { return "<EnabledOnDVR>" + EnabledOnDVRInt.ToString() + "</EnabledOnDVR>"; }
		}
		
		private string ZipFilenameXML
		{
			get { return "<ZipFile>" + XMLHelper.XMLFriendlyString(ZipFilename) + "</ZipFile>";}
		}
		
		private string InstallWhenXML
		{
			// An unset date produces a self-closing element rather than an opening and closing tag
			// with nothing between them.
			get { if (InstallWhenString == "") return "<IDate />"; return "<IDate>" + InstallWhenString + "</IDate>";}
		}
		
		private string DownloadWhenXML
		{
			get { if (DownloadWhenString == "") return "<DNDate />";  return "<DNDate>" + DownloadWhenString + "</DNDate>";}
		}
		
		private string SetupFileNameXML
		{
			get {	return "<SetupFile>" + XMLHelper.XMLFriendlyString(SetupFilename) + "</SetupFile>";}
		}

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.SoftwareUpdate; }
        }

        #endregion
	}
}
