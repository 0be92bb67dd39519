/*
 * Describes a request to delete the user with a given PIN. XmlSerializer maps PIN to a PIN element
 * under a DELETEUSER root, and the XMLStringInternal override builds the same element by hand.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using BelriMex.Utility;
using System.Xml.XPath;
using System.Security.Cryptography;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects {
    [XmlRootAttribute("DELETEUSER")]
    public class DeleteUser : BelriMexXMLBase {
        /// <summary>
        /// Starts at -1, so an instance whose PIN was never set is written as
        /// &lt;PIN&gt;-1&lt;/PIN&gt;.
        /// </summary>
        int _pin = -1;
        
        #region Serializable Properities
        [XmlElement("PIN", Form = XmlSchemaForm.Unqualified, DataType = "int")]
        public int PIN {
            get { return _pin; }
            set { _pin = value; }
        }
        #endregion
        #region XML Strings and Tags
        [XmlIgnore]
        public override string XMLStringInternal {
            get {
                // Does not prepend base.XMLStringInternal as the other classes in this document
                // do, so the result is only the PIN element.
                string x;
                x = this.PINXML;
                return x;
            }
        }
        [XmlIgnore]
        public override string XMLClassTag {
            get { return "DeleteUser"; }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType {
            get { return BelrimexXMLType.DeleteUser; }
        }
        #endregion
        #region XML Members
        string PINXML {
            get {
                return "<PIN>" + this.PIN.ToString() + "</PIN>";
            }
        }
        #endregion
    }
}
