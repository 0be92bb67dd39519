/*
 * Holds the identifier of a public video request, normalized to trimmed upper case on every set,
 * and lets callers check whether it has the expected GUID form.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    /// <summary>
    /// Holds the identifier of a public video request. The XML element name BelriMexRequestID
    /// differs from the property name.
    /// </summary>
    [XmlRoot("Request")]
    [DataContract]
    [KnownType(typeof(PublicVideoRequestStatusData))]
    public class PublicVideoRequestStatus
    {

        private string _fileGUID = "";

        public PublicVideoRequestStatus()
        {
        }

        public PublicVideoRequestStatus(PublicVideoRequestStatus copyMe)
        {
            this.BelriMexRequestGUID = copyMe.BelriMexRequestGUID;
        }

        [XmlElement("BelriMexRequestID", typeof(string), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string BelriMexRequestGUID
        {
            get
            {
                return _fileGUID;
            }
            set
            {
                // Input is trimmed and upper-cased, so " abc " is stored as "ABC"; a null value
                // throws in Trim.
                _fileGUID = value.Trim().ToUpper();
            }
        }

        public bool IsBelriMexRequestGUIDOK()
        {
            // The check is delegated to General.GuidISOK and is applied to the value already
            // normalized by the setter.
            return General.GuidISOK(this.BelriMexRequestGUID);
        }
    
   }
}
