/*
 * Carries a single text message for the PingTS message type. The message is trimmed when set and
 * written as an escaped Msg element, or as an empty Msg element when blank.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("PINGTS")]
    [DataContract]
    public class PingTransactionService : BelriMexXMLBase
    {
        private string _pingMessage = "";

        public PingTransactionService() { }
        /// <summary>
        /// Copies through the trimming setter; a string needs no deeper copy.
        /// </summary>
        public PingTransactionService(PingTransactionService copyMe) { PingMessage = copyMe.PingMessage; }

        [XmlElement("MSG", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "string")]
        public string PingMessage
        {
            get { return _pingMessage; }
            // Trimming on assignment means the value must not be null.
            set { _pingMessage = value.Trim(); }
        }
        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "PINGTS"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                return base.XMLStringInternal + PingMessageXML;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.PingTS; }
        }

        #endregion

        #region XML FIELDS

        private string PingMessageXML
        {
            get
            {
                // A message that is blank after trimming becomes the self-closing element "<Msg
                // />" rather than empty tags.
                if (_pingMessage.Trim() != "") return "<Msg>" + XMLHelper.XMLFriendlyString(_pingMessage.Trim()) + "</Msg>";
                else return "<Msg />";
            }
        }
        #endregion
	
    }
}
