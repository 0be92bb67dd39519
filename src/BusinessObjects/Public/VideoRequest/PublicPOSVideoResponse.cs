/*
 * Carries the response to a public POS video request: a request GUID, a numeric customer ID and a
 * request status. The class has no base class and no hand-built XML. XmlSerializer uses the
 * Request root and the element names shown, while DataContract serialization uses the property
 * names.
 */
using System;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    [DataContractAttribute]
    [XmlRootAttribute("Request", Namespace = "", IsNullable = false)]
    public class PublicPOSVideoResponse
    {
        private string _fileGUID = "";
        private long _customerID = 0;

        /// <summary>
        /// The wire name is BelriMexRequestID, but this property holds a GUID string, trimmed and
        /// upper-cased.
        /// </summary>
        [XmlElement("BelriMexRequestID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string BelriMexRequestGUID
        {
            get { return _fileGUID; }
            set { _fileGUID = value.Trim().ToUpper(); }
        }

        /// <summary>
        /// On the wire this value appears under SecureVideoID, although the property is named
        /// CustomerID.
        /// </summary>
        [XmlElement("SecureVideoID", Form = XmlSchemaForm.Unqualified, DataType = "long")]
        [DataMember]
        public Int64 CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }

        /// <summary>
        /// Starts as Unknown, which RequestStatusINT reports until a defined status is assigned.
        /// </summary>
        private requestStatusEnum _requestStatus = requestStatusEnum.Unknown;

        [XmlElement("RequestStatus", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int RequestStatusINT
        {
            get { return (int)_requestStatus; }
            // Integers that are not defined in requestStatusEnum are ignored and leave the
            // previous status; Enum.ToObject converts a valid number to the enum.
            set {if(Enum.IsDefined(typeof(requestStatusEnum), value))
            {
                _requestStatus = (requestStatusEnum)Enum.ToObject(typeof(requestStatusEnum), value);
            }
            }
        }

        [XmlIgnore]
        public requestStatusEnum RequestStatus
        {
            get { return _requestStatus; }
            set { _requestStatus = value; }
        }



        public PublicPOSVideoResponse()
        {
        }

        /// <summary>
        /// Copies through the setters, so the GUID is normalized again and a status passes only if
        /// it is a defined enum value.
        /// </summary>
        public PublicPOSVideoResponse(PublicPOSVideoResponse copyMe)
        {
            this.BelriMexRequestGUID = copyMe.BelriMexRequestGUID;
            this.CustomerID = copyMe.CustomerID;
            this.RequestStatusINT = copyMe.RequestStatusINT;
        }

    }
}
