/*
 * Extends an HVR file request with the fields that the prep side needs: whether the video sent to
 * central is encrypted, whether the file is a video or image or a log zip, the recorder's local
 * time and its offset from UTC in minutes. Each value sits in a typed field and is exposed twice.
 * One form is an int or tick property for the XmlSerializer and DataContract serializers, and the
 * other is a typed property for code. XMLStringInternal appends these four elements after the XML
 * of the base request.
 */
using System;
using BelriMex.BusinessObjects;
using System.Xml.Serialization;
using System.Runtime.Serialization;
namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// A HVR File request for a video request
    /// Input for the Prep side
    /// </summary>
    [DataContract]
    [XmlRootAttribute("HVRFILEREQUESTPREP")]
    public class HVRFileRequestPrep : HVRFileRequest
    {
        public enum FileTypeEnum
        {
            VideoOrImage = 0, LogZip = 1
        }


        #region private fields

        /// <summary>
        /// Defaults to the local time at the moment the object is created; afterwards only the tick
        /// setter and the copy constructor change it.
        /// </summary>
        private System.DateTime _dvrLocalTime = DateTime.Now;
        private bool _isVideoToCentralEncrypted = false;
        private HVRFileRequestPrep.FileTypeEnum _fileType = FileTypeEnum.VideoOrImage;
        /// <summary>
        /// Minutes to add to local time to reach UTC, measured on the machine running this code at
        /// construction. At UTC-5 it is 300, and at UTC+2 it is -120. Rounding absorbs the tiny gap
        /// between the two clock reads.
        /// </summary>
        private int _dvrMinToUTC = (int)Math.Round((DateTime.UtcNow - DateTime.Now).TotalMinutes);
        #endregion
        #region private methods


        private string MinutesToUTCTimeXML
        {
            get
            {
                return "<HVRMINTOUTC>" + MinutesToUTCTime.ToString() + "</HVRMINTOUTC>";
            }
        }
        private string VideoToCentralEncryptedINTXML
        {
            get
            {
                return "<CRYPTON>" + this.VideoToCentralEncryptedINT.ToString() + "</CRYPTON>";
            }
        }
        private string HVRLocalTimeTicksXML
        {
            get
            {
                return "<HVRLOCALTICKS>" + this.HVRLocalTimeTicks.ToString() + "</HVRLOCALTICKS>";
            }
        }
        private string FileTypeINTXML
        {
            get
            {
                return "<FILETYPE>" + this.FileTypeINT.ToString() + "</FILETYPE>";
            }
        }


        #endregion


        #region Construction

        public HVRFileRequestPrep()
            :base()
        {
            
        }

        public HVRFileRequestPrep(HVRFileRequestPrep copyMe)
            : base((HVRFileRequest)copyMe)
        {

            // The encryption flag, file type, local time and UTC offset are all copied here.
            this.IsVideoToCentralEncrypted = copyMe.IsVideoToCentralEncrypted;
            this.FileType = copyMe.FileType;
            this._dvrLocalTime = copyMe._dvrLocalTime;
            this._dvrMinToUTC = copyMe._dvrMinToUTC;

        }

        /// <summary>
        /// Takes only the base request, so the prep fields keep their defaults: the local time and
        /// UTC offset describe this machine at construction, encryption is off and the file type is
        /// VideoOrImage.
        /// </summary>
        public HVRFileRequestPrep(HVRFileRequest freq)
            : base(freq)
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Streaming files encrypted?
        /// </summary>
        [DataMember]
        [XmlElement("CRYPTON", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int VideoToCentralEncryptedINT
        {
            get
            {
                if (_isVideoToCentralEncrypted == false)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
            set
            {
                // Any nonzero value counts as encrypted, so 7 or -1 turn encryption on, and the
                // getter then reports 1.
                _isVideoToCentralEncrypted =  ((value == 0)?  false: true);
            }
        }


        [XmlElement("FILETYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int FileTypeINT
        {
            get
            {
                return (int)this._fileType;
            }
            set
            {
                // Values outside the enum are ignored and the current type is kept: 1 selects
                // LogZip, while 2 changes nothing.
                if (Enum.IsDefined(typeof(HVRFileRequestPrep.FileTypeEnum), value))
                {
                    this._fileType = BelriMex.Utility.General.NumToEnum<HVRFileRequestPrep.FileTypeEnum>(value);
                }
            }
        }

        /// <summary>
        /// Seriailable structures will want to show the ticks
        /// </summary>
        [DataMember]
        [XmlElement("HVRLOCALTICKS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "long")]
        public long HVRLocalTimeTicks
        {
            get
            {
                return this._dvrLocalTime.Ticks;
            }
            set
            {
                // Builds a DateTime of unspecified kind from the ticks. HVRLocalTime has no
                // setter, so this setter and the copy constructor are the only ways to change the
                // local time after construction.
                this._dvrLocalTime = new DateTime(value);
            }
        }



        [DataMember]
        [XmlElement("HVRMINTOUTC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int MinutesToUTCTime
        {
            get
            {
                return this._dvrMinToUTC;
            }
            set
            {
                this._dvrMinToUTC = value;
            }
        }


        /// <summary>
        /// Streaming files encrypted?
        /// </summary>
        [XmlIgnore]
        public bool IsVideoToCentralEncrypted
        {
            get
            {
                return this._isVideoToCentralEncrypted;
            }
            set
            {
                this._isVideoToCentralEncrypted = value;
            }
        }



        [XmlIgnore]
        public System.DateTime HVRLocalTime
        {
            get
            {
                return this._dvrLocalTime;
            }
        }

        [XmlIgnore]
        public HVRFileRequestPrep.FileTypeEnum FileType
        {
            get
            {
                return this._fileType;
            }
            set
            {
                this._fileType = value;
            }
        }

        #endregion

        #region XML
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRFileRequestPrep"; }
        }
        /// <summary>
        /// INTERNAL USE ONLY
        /// </summary>
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The appended elements come in this order: CRYPTON, FILETYPE, HVRLOCALTICKS,
                // HVRMINTOUTC, each written from its int or tick property.
                return base.XMLStringInternal + this.VideoToCentralEncryptedINTXML + this.FileTypeINTXML + this.HVRLocalTimeTicksXML + this.MinutesToUTCTimeXML;
            }
        }

        [XmlIgnore]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRFileRequestPrep;
            }
        }
        #endregion
    }
}
