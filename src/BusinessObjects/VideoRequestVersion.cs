/*
 * Reports an HVR's GUID, a version number and the set of video request types it supports. The
 * types are held as a list of enum values but are serialized as a comma-separated string of their
 * numbers through Vtypes. Its setter parses that string back, keeping only numbers defined in the
 * enum. The copy constructor copies through that string, so the copy gets its own list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("VIDEOREQUESTVERSION")]
    public class VideoRequestVersion : BelriMexXMLBase
    {
        /// <summary>
        /// The XML carries these explicit numbers, so a value must keep its number for existing
        /// senders and readers to agree.
        /// </summary>
        public enum VideoRequestVideoType
        {
            HD3Hour = 16,
            HD6Hour = 17,
            CIF1Hour = 32,
            CIF3Hour = 33,
            CIF6Hour = 34,
            IPStreaming = 200
        }

        private string _hvrGUID = "";
        private int _vidreqVersion = 0;
        private List<VideoRequestVideoType> _supportVideoRequestTypes = new List<VideoRequestVideoType>();

        public VideoRequestVersion() { }
        public VideoRequestVersion(VideoRequestVersion copyMe)
        {
            HVRGuid = copyMe.HVRGuid;
            VideoRequestVersionNumber = copyMe.VideoRequestVersionNumber;
            // Going through the string gives a separate list. If the source has no types, the
            // setter returns early and the new empty list from the field initializer is kept.
            Vtypes = copyMe.Vtypes;
        }
        #region PROPERTIES

        [XmlElement("HVRGUID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string HVRGuid
        {
            // Trimmed and uppercased in both getter and setter, so "  ab-c " is stored and read as
            // "AB-C".
            get { return _hvrGUID.Trim().ToUpper(); }
            set { _hvrGUID = value.Trim().ToUpper(); }
        }

        [XmlElement("VER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [DataMember]
        public int VideoRequestVersionNumber
        {
            get { return _vidreqVersion; }
            set { _vidreqVersion = value; }
        }

        [DataMember]
        [XmlElement("VTYPES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string Vtypes
        {
            get
            {
                string result = "";
                if (_supportVideoRequestTypes == null)
                    _supportVideoRequestTypes = new List<VideoRequestVideoType>();

                // Joins the numeric values with commas. For example, [HD3Hour, CIF3Hour] becomes
                // "16,33", and an empty list becomes "".
                foreach (VideoRequestVideoType x in _supportVideoRequestTypes)
                {
                    if (result.Trim() != "") result += ",";
                    result += ((int)x).ToString();
                }
                return result;
            }
            set
            {
                // A blank string returns before the list is replaced, so the previous types are
                // kept; a null value throws on Trim.
                if (value.Trim() == "") return;
                _supportVideoRequestTypes = new List<VideoRequestVideoType>();

                string[] values = new string[] { };
                try
                {
                    values = value.Split(',');
                }
                catch (Exception) { }

                if (values.Length == 0) return;

                int outInt = 0;
                foreach (string val in values)
                {
                    // Entries that do not parse or are not defined in the enum are skipped. For
                    // example, "16,99,abc,33" yields HD3Hour and CIF3Hour, and reading it back
                    // gives "16,33". Split keeps the spaces, but int.TryParse still accepts " 33".
                    if (int.TryParse(val, out outInt) && Enum.IsDefined(typeof(VideoRequestVideoType), outInt))
                        _supportVideoRequestTypes.Add(General.NumToEnum<VideoRequestVideoType>(outInt));
                }
            }
        }

        [XmlIgnore]
        public bool HVRGuidIsOK
        { get { return General.GuidISOK(HVRGuid); } }

        [XmlIgnore]
        public List<VideoRequestVideoType> SupportedVideoRequestTypes
        {
            get { return _supportVideoRequestTypes; }
            // Gives out and takes the live list itself, not a copy, so outside changes show up in
            // Vtypes.
            set { _supportVideoRequestTypes = value; }
        }
        #endregion

        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "VideoRequestVersion"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // Built only from these three fields and does not include base.XMLStringInternal.
            get { return HvrGuidXML + VideoRequestVersionNumberXML + VTypesXML; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRVideoRequestVersion; }
        }
        #endregion

        #region XML FIELDS

        private string VTypesXML
        {
            get { return "<VTypes>" + this.Vtypes + "</VTypes>"; }
        }

        private string HvrGuidXML
        {
            // The GUID is inserted without escaping, unlike the escaped text fields in the other
            // types.
            get { return "<HVRGUID>" + HVRGuid + "</HVRGUID>"; }
        }

        private string VideoRequestVersionNumberXML
        {
            get { return "<Ver>" + VideoRequestVersionNumber.ToString() + "</Ver>"; }
        }

        #endregion
    }
}
