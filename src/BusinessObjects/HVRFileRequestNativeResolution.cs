/*
 * Extends a file request with the native frame width and height of the source video. The
 * dimensions are plain ints exposed to DataContract and XmlSerializer. HasNativeResolution reports
 * whether both are positive, and XMLStringInternal appends them after the parent's elements.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// Listing these derived types lets DataContract serialization resolve them where this class is
    /// declared.
    /// </summary>
    [KnownType(typeof(HVRVideoRequestLog))]
    [KnownType(typeof(VideoROI))]
    [XmlRootAttribute("HVRFILEREQUESTNATIVE", Namespace = "", IsNullable = false)]
    [DataContract]
    public class HVRFileRequestNativeResolution : HVRFileRequest
    {
        private int _nativeWidth;
        private int _nativeHeight;

        [XmlElement("NATIVEHEIGHT", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int NativeHeight
        {
            get { return _nativeHeight; }
            set { _nativeHeight = value; }
        }

        [XmlElement("NATIVEWIDTH", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int NativeWidth
        {
            get { return _nativeWidth; }
            set { _nativeWidth = value; }
        }

        [XmlIgnore]
        public bool HasNativeResolution
        {
            get
            {
                // Both dimensions must be positive: 1920 by 0 gives false.
                return ((_nativeHeight > 0) && (_nativeWidth > 0));
            }
        }


    
        [XmlIgnore]
        public override String XMLClassTag
        {
            get { return "HVRFileRequestNative"; }
        }





        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                // NativeHeight is written before NativeWidth, after the parent's UPURL element.
                return base.XMLStringInternal + NativeHeightXML() + NativeWidthXML();
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRFileRequestNative; }
        }



        private String NativeWidthXML()
        {
            return "<NativeWidth>" + NativeWidth.ToString() + "</NativeWidth>";
        }

        private String NativeHeightXML()
        {
            return "<NativeHeight>" + NativeHeight.ToString() + "</NativeHeight>";
        }

        public HVRFileRequestNativeResolution()
            : base()
        { 
            
        }

        /// <summary>
        /// The base copy constructor handles the GUIDs, the delete flag and the URL; only the two
        /// dimensions are copied here.
        /// </summary>
        public HVRFileRequestNativeResolution(HVRFileRequestNativeResolution copyMe) : base(copyMe)
        {
            this.NativeHeight = copyMe.NativeHeight;
            this.NativeWidth = copyMe.NativeWidth;
        }


    }
}
