/*
 * Serializes a request that carries one CentralLogin for the HVRGetCentralAlarms message type. The
 * login is always stored as a new CentralLogin built from the one passed in. The property getter
 * and the XML builder both replace a null field with an empty login, so the request always
 * serializes with a login element.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ServiceModel;
using BelriMex.API.Interfaces;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("HVRGETCENTRALALARMS")]
    [DataContract]
    public class HVRGetCentralAlarms : BelriMexXMLBase
    {
        private CentralLogin _centralLogin = new CentralLogin();

        public HVRGetCentralAlarms() { }
        /// <summary>
        /// Stores a new CentralLogin built from loginInfo rather than the caller's instance.
        /// </summary>
        public HVRGetCentralAlarms(CentralLogin loginInfo)
        { _centralLogin = new CentralLogin(loginInfo); }

        [DataMember]
        [XmlElement("CENTRALLOGIN")]
        public CentralLogin UserLogin
        {
            get { 
                if(_centralLogin==null) _centralLogin = new CentralLogin();
                return  _centralLogin; 
            }
            set
            {
                // A null assignment is ignored, so the previous login is kept instead of being
                // cleared.
                if (value != null)
                    _centralLogin = new CentralLogin(value);
            }
        }


        #region INTERNAL

        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "HVRGetCentralAlarms"; }
        }

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                if (_centralLogin == null) _centralLogin = new CentralLogin();
                // The login's full XMLString, with its own wrapper, follows the base fields.
                return base.XMLStringInternal + _centralLogin.XMLString;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.HVRGetCentralAlarms; }
        }



        #endregion	

		    
    }
}
