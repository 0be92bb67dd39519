/*
 * Carries the outcome of a transaction as two identifiers, an accumulated error text and a
 * handshake flag. It is serializable through XmlSerializer and through a hand-built XML string.
 * Identifiers and error text are stored as given and trimmed on read, so surrounding whitespace
 * never reaches the output or the error check. ErrorStringAdd builds the error text line by line,
 * and ErrorInTransaction reports whether any remains. GetBelriMexXMLType names the object's kind
 * as TransactionResponse.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.Utility;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("TRANSACTIONRESPONSE")]
    public class TransactionResponse : BelriMexXMLBase
    {
        #region Constructors
        public TransactionResponse()
        {
        }

        /// <summary>
        /// The parameter order is TransactionID first, then TransID, the reverse of the field
        /// assignments below.
        /// </summary>
        public TransactionResponse(string TransactionID, string TransID)
        {
            this._transID = TransID;
            this._transactionID = TransactionID;
        }
        #endregion

        #region Private Members
        private string _transactionID = "";
        private string _transID = "";
        private string _errorString = "";
        private bool _handshakeResponse = false;
        #endregion

        #region Public Properties
        [XmlElement("TRANSACTIONID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string TransactionID
        {
            // Stored raw and trimmed on read; the setter accepts null, but the getter then throws.
            get { return _transactionID.Trim(); }
            set { _transactionID = value; }
        }

        [XmlElement("TRANSID", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string TransID
        {
            get { return _transID.Trim(); }
            set { _transID = value; }
        }

        [XmlElement("ERRORSTRING", Form = XmlSchemaForm.Unqualified, DataType = "string")]
        public string ErrorString
        {
            get { return _errorString.Trim(); }
            set { _errorString = value; }
        }

        [XmlElement("ISHANDSHAKE", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int HandshakeResponse
        {
            get
            {
                return this._handshakeResponse == false ? 0 : 1;
            }
            set
            {
                // Any non-zero value marks a handshake response.
                this._handshakeResponse = (value == 0)? false : true;
            }
        }
        #endregion

        #region Instance methods
        public void ErrorStringAdd(string ErrorStringToAdd)
        {
            // A separator is added only when text already exists, so the first message has no
            // leading line break; for example, adding "a" then "b" gives "a", CRLF, "b".
            if (this._errorString.Trim() != "")
            {
                this._errorString += "\r\n";
            }
            // The argument is trimmed, so it must not be null.
            this._errorString += ErrorStringToAdd.Trim();
        }
        #endregion

        #region Not Exported Members
        [XmlIgnore]
        public bool ErrorInTransaction
        {
            // Compares the trimmed text, so whitespace-only error text counts as no error.
            get { return (ErrorString == "") ? false : true; }
        }

        [XmlIgnore]
        public bool IsResponseToHandshake
        {
            get { return this._handshakeResponse; }
            set { this._handshakeResponse = value; }
        }

        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "TransactionResponse";
            }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // Identifiers are written as their trimmed stored values, while only the error
                // text is passed through XMLHelper.XMLFriendlyString.
                string returnValue =
                    TransactionIDXML +
                    TransIDXML +
                    ErrorStringXML +
                    HandshakeResponseXML;
                return returnValue;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
	        get
	        {
                return BelrimexXMLType.TransactionResponse;
	        }
        }

        // XML functions
        private string HandshakeResponseXML
        {
            // Written through HandshakeResponse, so the value is always 0 or 1.
            get { return "<IsHandshake>" + this.HandshakeResponse.ToString() + "</IsHandshake>"; }
        }

        private string TransactionIDXML
        {
            get 
            {
                // An empty identifier becomes a self-closing element.
                if (TransactionID == "")
                {
                    return "<TransactionID />";
                }
                else
                {
                    return "<TransactionID>" + TransactionID + "</TransactionID>";
                }
            }
        }

        private string TransIDXML
        {
            get
            {
                if (TransID == "")
                {
                    return "<TransID />";
                }
                else
                {
                    return "<TransID>" + TransID + "</TransID>";
                }
            }
        }

        private string ErrorStringXML
        {
            get
            {
                if (ErrorString == "")
                {
                    return "<ErrorString />";
                }
                else
                {
                    return "<ErrorString>" + XMLHelper.XMLFriendlyString(ErrorString) + "</ErrorString>";
                }
            }
        }
        #endregion
    }
}
