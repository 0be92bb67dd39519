/*
 * Carries user ID, password and domain credentials for a video request, serialized as an
 * Authentication element with one unqualified child per field; the copy constructor duplicates all
 * three strings.
 */
using System.Xml.Serialization;
using System.Xml.Schema; // need for XmlSchemaForm
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
	[XmlRoot("Authentication"),DataContract]
	public class POSVidReqAuth
	{
		//defaulting these three on purpose
		private string _userID = "";
		/// <summary>
		/// The setters store any value as given, including null, so these empty defaults only hold
		/// until something is assigned.
		/// </summary>
		private string _password = "";
		private string _domain = "";

		#region PUBLIC XML ELEMENTS

		[XmlElement("UserID", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string UserID
		{
			get { return _userID; }
			set { _userID = value; }
		}

		[XmlElement("Password", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string Password
		{
			get { return _password; }
			set { _password = value; }
		}

		[XmlElement("Domain", Form = XmlSchemaForm.Unqualified, DataType = "string"), DataMember]
		public string Domain
		{
			get { return _domain; }
			set { _domain = value; }
		}

		#endregion




		#region PUBLIC CONSTRUCTOR

		public POSVidReqAuth() { }

		/// <summary>
		/// A null source throws before any field is set.
		/// </summary>
		public POSVidReqAuth(POSVidReqAuth copyMe)
		{
			UserID = copyMe.UserID;
			Password = copyMe.Password;
			Domain = copyMe.Domain;
		}

		#endregion
	}
}
