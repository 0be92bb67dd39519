/*
 * Extends a video request status with a status code and a location for the result, given as a
 * location type (default "URL") and a location string. The status is held as requestStatusEnum but
 * serialized as its integer. The copy constructor copies these three fields after the base copy.
 */
using System;
using BelriMex.BusinessObjects.Public.VideoRequest;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects.Public.VideoRequest
{
    [DataContract]
    [XmlRoot("Request")]
    public class PublicVideoRequestStatusData : PublicVideoRequestStatus
    {
        #region Member Vars
        /// <summary>
        /// Starts as Unknown, and stays Unknown when serialized data carries a status number the
        /// enum does not define.
        /// </summary>
        private requestStatusEnum _requestStatus = requestStatusEnum.Unknown;
        string _locationType="URL";
        string _location = "";
        #endregion
        #region Constructors
        public PublicVideoRequestStatusData():base()
        {

        }
        public PublicVideoRequestStatusData(PublicVideoRequestStatusData copyMe)
            : base(copyMe)
        {
            // Goes through the setters, so Location and LocationType are trimmed again on the
            // copy.
            this.Location = copyMe.Location;
            this.LocationType = copyMe.LocationType;
            this.RequestStatus = copyMe.RequestStatus;
        }
        #endregion
        
        #region XML props
        [DataMember]
        [XmlElement("RequestStatus", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
DataType = "int")]
        public int RequestStatusINT
        {
            get
            {
                return (int)this._requestStatus;
            }
            set
            {
                // Numbers not defined in requestStatusEnum are ignored, and the current status is
                // kept.
                if (Enum.IsDefined(typeof(requestStatusEnum), value))
                    this._requestStatus =
                        (requestStatusEnum)Enum.ToObject(typeof(requestStatusEnum), value);
                
            }
        }
        [DataMember]
        [XmlElement("LocationType",Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
            DataType="string")]
        public string LocationType
        {
            get
            {
                return this._locationType;
            }
            set
            {
                // Trimmed on assignment; a null value throws from Trim, so callers must always
                // pass a string.
                this._locationType = value.Trim();
            }
        }
        [DataMember]
        [XmlElement("Location", Form = System.Xml.Schema.XmlSchemaForm.Unqualified,
    DataType = "string")]
        public string Location
        {
            get
            {
                return this._location;
            }
            set
            {
                this._location = value.Trim();
            }
        }
        [XmlIgnore]
        public requestStatusEnum RequestStatus
        {
            get { return this._requestStatus; }
            set { this._requestStatus = value; }
        }
        #endregion
    }
}
