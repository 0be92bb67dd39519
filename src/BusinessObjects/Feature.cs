/*
 * Holds a feature as a numeric ID, a display name and a version number, where the ID is tied to
 * FeatureEnum. Setting the enum type writes both the ID and its string name, and reading the type
 * converts the stored ID back only when it matches a defined member. The object serializes two
 * ways: through XmlSerializer attributes, and through the fragment from XMLStringInternal, which
 * appends VER, FNAME and FID after the base class fragment.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("FEATURE")]
    public class Feature : BelriMexXMLBase
    {
        /// <summary>
        /// Starts empty so that the FeatureName getter can fill it from FeatureType on the first
        /// read.
        /// </summary>
        private string _featureName = "";
        private int _versionNumber = 0;
        /// <summary>
        /// -1 means no ID. FeatureType maps it to UnknownFeature because only positive IDs are
        /// converted.
        /// </summary>
        private int _featureID = -1;

        public Feature()
            : base()
        {

        }

        /// <summary>
        /// Copies through the setters, name first. Reading f.FeatureName can first fill f's own
        /// empty name from its enum type. The FeatureID setter leaves the name alone, so the copied
        /// name survives.
        /// </summary>
        public Feature(Feature f)
            : base()
        {
            this.FeatureName = f.FeatureName;
            this.FeatureVersion = f.FeatureVersion;
            this.FeatureID = f.FeatureID;
        }

        /// <summary>
        /// Goes through the FeatureType setter, so the ID and the name are both filled from the
        /// enum.
        /// </summary>
        public Feature(FeatureEnum f)
            : base()
        {
            this.FeatureType = f;
        }

        public Feature(FeatureEnum f, int feature_version)
            : base()
        {
            this.FeatureType = f;
            this.FeatureVersion = feature_version;
        }

        [XmlElement("VER",Form=System.Xml.Schema.XmlSchemaForm.Unqualified,DataType="int")]
        [System.Runtime.Serialization.DataMember]
        public int FeatureVersion
        {
            get {  return _versionNumber; }
            set { _versionNumber = value; }
        }

        [XmlElement("FNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [System.Runtime.Serialization.DataMember]
        public string FeatureName
        {
            get
            {
                // An empty or all-space name is replaced by the enum's string value and cached,
                // but only when the ID maps to a known type.
                if (_featureName.Trim() == "" && FeatureType != FeatureEnum.UnknownFeature)
                    _featureName = EnumUtils.stringValue(FeatureType);
                return _featureName;
            }
            // Trims before storing. A null value throws because Trim is called on it.
            set { _featureName = value.Trim(); }
        }

        [XmlElement("FID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        [System.Runtime.Serialization.DataMember]
        public int FeatureID
        {
            get { return _featureID; }
            set { _featureID = value; }
        }

        [XmlIgnore]
        public FeatureEnum FeatureType
        {
            get
            {
                FeatureEnum fEnum = FeatureEnum.UnknownFeature;

                // Only positive IDs that Enum.IsDefined accepts are converted. For example -1, 0,
                // or an ID with no matching member all give UnknownFeature.
                if(FeatureID > 0 && Enum.IsDefined(typeof(FeatureEnum),_featureID))
                    fEnum = EnumUtils.NumToEnum<FeatureEnum>(_featureID);

                return fEnum;
            }
            set
            {
                // Writes the ID and the name together, replacing any name set earlier.
                _featureID = (int)(value);
                _featureName = EnumUtils.stringValue(value);
            }
        }

        [XmlIgnore]
        public bool IsKnownFeature
        {
            get
            {
                // True when the ID converts to a defined member, because converting back gives the
                // same number. An ID that does not convert is compared with UnknownFeature's own
                // numeric value instead.
                if (FeatureID == ((int)FeatureType))
                    return true;
                else
                    return false;
            }
        }

        private string FeatureVersionXML
        {
            get { return "<VER>" + FeatureVersion.ToString() + "</VER>"; }
        }

        private string FeatureNameXML
        {
            // Reading FeatureName here can fill and cache the name as a side effect. The name is
            // escaped by XMLFriendlyString before it is wrapped.
            get { return "<FNAME>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(FeatureName) + "</FNAME>"; }
        }

        private string FeatureIDXML
        {
            get { return "<FID>" + FeatureID.ToString() + "</FID>"; }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "Feature"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            // The base fragment comes first, then version, name and ID in that fixed order.
            get { return base.XMLStringInternal + FeatureVersionXML + FeatureNameXML + FeatureIDXML; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.Feature;
            }
        }
    }
}
