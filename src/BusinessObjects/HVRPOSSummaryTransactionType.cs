/*
 * Holds a transaction type as a trimmed code and description pair, and produces its XML in two
 * ways. XmlSerializer reads the attributes on the public properties, and XMLStringInternal appends
 * hand-built TCODE and TDESC fragments to the base class output. Both setters trim, so equality
 * checks, copies and both XML outputs work on trimmed text.
 */
using System;

using BelriMex.API.Interfaces.BusinessObjects;

using BelriMex.Utility;


using System.Runtime.Serialization;

using System.Xml.Serialization;

using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    /// <summary>
	/// HVR Transaction Type
	/// </summary>
    [XmlRoot("HVRPOSTRANTYPE")]
    public class HVRPOSSummaryTransactionType : BelriMexXMLBase
    {
        #region internal properties
        private string _tcode = "";
        private string _tdesc = "";

        [XmlElement("TCODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string TransactionTypeCode
        {
            get { return _tcode; }
            // The value must not be null, because Trim is called on it. XmlSerializer and the copy
            // constructor both assign through this setter.
            set { _tcode = value.Trim(); }
        }
        [XmlElement("TDESC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        [DataMember]
        public string TransactionTypeDescription
        {
            get { return _tdesc; }
            set { _tdesc = value.Trim(); }
        }
        #endregion

        /// <summary>
        /// Compares the code and then the description using ordinal string equality, so values that
        /// differ only in case are unequal. checkMe must not be null.
        /// </summary>
        public bool IsEqualTo(HVRPOSSummaryTransactionType checkMe)
        {
            if (checkMe.TransactionTypeCode != TransactionTypeCode)
            {
                return false;
            }
            if (checkMe.TransactionTypeDescription != TransactionTypeDescription)
            {
                return false;
            }

            return true;
        }

        #region overrides
        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "HVRPOSTranType";
            }
        }
        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                // The concatenation order fixes the output order: base content first, then TCODE,
                // then TDESC.
                return
                    base.XMLStringInternal +
                    TransactionTypeCodeXML +
                    TransactionTypeDescriptionXML;
            }
        }
        [XmlIgnore()]
        public override BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelriMex.API.Interfaces.BusinessObjects.Enums.BelrimexXMLType.HVRPOSSummaryTransactionType; }
        }

        #endregion
        #region constructors
        public HVRPOSSummaryTransactionType()
        { }

        /// <summary>
        /// Copies through the setters, so the values are trimmed again, which leaves
        /// already-trimmed text unchanged.
        /// </summary>
        public HVRPOSSummaryTransactionType(HVRPOSSummaryTransactionType copyMe)
        {
            TransactionTypeDescription = copyMe.TransactionTypeDescription;
            TransactionTypeCode = copyMe.TransactionTypeCode;
        }
        #endregion

        #region Protected Local XML Fragment
        private string TransactionTypeCodeXML
        {
            get
            {
                // The element names here match the XmlElement names on the properties, so
                // hand-built text and serializer output use the same TCODE and TDESC tags.
                return "<TCODE>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(TransactionTypeCode) + "</TCODE>";
            }
        }
        private string TransactionTypeDescriptionXML
        {
            get
            {
                return "<TDESC>" + BelriMex.Utility.XMLHelper.XMLFriendlyString(TransactionTypeDescription) + "</TDESC>";
            }
        }
        #endregion
    }
}
