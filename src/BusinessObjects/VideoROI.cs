/*
 * Adds a rectangular region of interest and an optional PTZ string to a native-resolution file
 * request. The four coordinate setters reject negative values. HasValidROI requires both a
 * non-zero region and a known native resolution, and PTZStringArray turns the comma-separated PTZ
 * text into integers. XMLStringInternal appends the region and PTZ elements after those of the
 * parent request chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Diagnostics;      
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [KnownType(typeof(HVRImageRequest))]
    public class VideoROI :HVRFileRequestNativeResolution
    {
        /// <summary>
        /// Each coordinate defaults to 0, and its setter drops negative input and keeps the
        /// previous value, so setting -5 after 10 leaves 10.
        /// </summary>
        private int _x;

        [DataMember]
        [XmlElement("X", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ROI_X
        {
            get { return _x; }
            set
            {
                if (value >= 0)
                    _x = value;
            }
        }

        private int _y;

        [XmlElement("Y", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ROI_Y
        {
            get { return _y; }
            set 
            {
                if (value >= 0)
                    _y = value;
            }
        }

        private int _height;

        [DataMember]
        [XmlElement("HEIGHT", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int ROI_Height
        {
            get { return _height; }
            set
            {
                if (value >= 0)
                    _height= value;
            }
        }

        private int _width;

        [XmlElement("WIDTH", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int ROI_Width
        {
            get { return _width; }
            set
            {
                if (value >= 0)
                    _width = value;
            }
        }

        private string _ptzString = "";


        [XmlElement("PTZSTRING", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public String PTZString
        {
            get { return _ptzString; }
            // Trimmed on set, so whitespace-only text counts as no PTZ string in HasPTZString.
            set { _ptzString = value.Trim(); }
        }


        /// <summary>
        /// True when at least one of X, Y, Height or Width is positive and both native dimensions
        /// are positive. Example: X 0, Y 0, Height 240, Width 320 with a native size of 1920 by
        /// 1080 gives true; the same region with NativeWidth 0 gives false, as does an all-zero
        /// region at any resolution.
        /// </summary>
        [XmlIgnore]
        public bool HasValidROI
        {
		    get
            {
                if ((_x > 0 || _y > 0 || _height > 0 || _width > 0))
                    if(NativeHeight >0 && NativeWidth >0)
                        return true;

                return false;
            }
	    }


        [XmlIgnore]
        public bool HasPTZString
        {
            get
            {
                return (this.PTZString != "");
            }
        }


        public VideoROI()
            : base()
        {
        }

        /// <summary>
        /// The native dimensions are not set here, so they stay 0 and HasValidROI reads false until
        /// they are assigned; negative arguments are dropped by the setters and stay 0.
        /// </summary>
        public VideoROI(int x, int y, int height, int width)
        {
            this.ROI_X = x;
            this.ROI_Y = y;
            this.ROI_Height = height;
            this.ROI_Width = width;
        }

        /// <summary>
        /// The base copy constructor copies the file request fields and the native size; this
        /// constructor adds the region and the PTZ string.
        /// </summary>
        public VideoROI(VideoROI copyMe):base(copyMe)
        {
            this.ROI_X = copyMe.ROI_X;
            this.ROI_Y = copyMe.ROI_Y;
            this.ROI_Height = copyMe.ROI_Height;
            this.ROI_Width = copyMe.ROI_Width;
            this.NativeWidth = copyMe.NativeWidth;
            this.NativeHeight = copyMe.NativeHeight;
            this.PTZString = copyMe.PTZString;
        }

        /// <summary>
        /// Splits PTZString on commas and keeps each piece Int32.TryParse accepts, skipping the
        /// rest. Example: "10, 20,abc" yields [10, 20], since TryParse allows surrounding spaces.
        /// Returns null, not an empty array, when there is no PTZ string or no piece parses.
        /// </summary>
        public Int32[] PTZStringArray()
        {
            Int32[] retVal = null;

            try
            {
                if (this.HasPTZString)
                {
                    string[] ptzStrings = this.PTZString.Split(',');
                    List<Int32> memPTZString = new List<Int32>();

                    // ok convert the string into an array of ints
                    foreach (string s in ptzStrings)
                    {
                        Int32 ptzPos = 0;
                        if (Int32.TryParse(s, out ptzPos))
                        {
                            memPTZString.Add(ptzPos);
                        }
                    }
                    // set memPosString
                    if (memPTZString.Count > 0) retVal = memPTZString.ToArray();
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine("Error converting " + PTZString + " into an int[] " + ex.Message);
                retVal = null;
            }

            return retVal;
        }



        [XmlIgnore]
        public override String XMLClassTag
        {
            get { return "VideoROI"; }
        }

        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                // After the parent's elements the order is X, Y, Height, Width, PTZSTRING; only
                // the PTZ text goes through XMLHelper.XMLFriendlyString.
                return (base.XMLStringInternal
                    + X_XML() + Y_XML() + HeightXML() + WidthXML() + PTZString_XML());
            }
        }

        private String PTZString_XML()
        {
            return "<PTZSTRING>" + XMLHelper.XMLFriendlyString(PTZString) + "</PTZSTRING>";
        }

        private String X_XML()
        {
            return "<X>" + ROI_X.ToString() + "</X>";
        }

        private String Y_XML()
        {
            return "<Y>" + ROI_Y.ToString() + "</Y>";
        }

        private String HeightXML()
        {
            return "<Height>" + ROI_Height.ToString() + "</Height>";
        }

        private String WidthXML()
        {
            return "<Width>" + ROI_Width.ToString() + "</Width>";
        }

    }
}
