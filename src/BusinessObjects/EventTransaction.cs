/*
 * Describes a single transaction event by adding four integer fields (verify type, invalid flag,
 * state and action result) to the event data inherited from EventUserBase. These fields are
 * exposed to both DataContract and XmlSerializer. XMLStringInternal appends the four fields after
 * the base fragment, and both constructors stamp the event type as EventTransaction.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.BusinessObjects
{
    [DataContract]
    [XmlRoot("EVENTTRANSACTION")]
    public class EventTransaction : EventUserBase
    {
        #region vars

        /// <summary>
        /// All four default to 0, which is what the XML shows for any field that is never set.
        /// </summary>
        int _verifytype = 0, _isinvalid = 0, _state = 0, _actionresult=0;
        #endregion vars

        #region XMLProps
        [DataMember]
        [XmlElement("VERIFYTYPE", Form = XmlSchemaForm.Unqualified,
    DataType = "int")]
        public int VerifyType
        {
            get { return _verifytype; }
            set { _verifytype = value; }
        }
        [DataMember]
		[XmlElement("ISINVALID", Form = XmlSchemaForm.Unqualified,
DataType = "int")]
        public int IsInvalid
        {
            get { return _isinvalid; }
            set { _isinvalid = value; }
        }
		[XmlElement("STATE", Form = XmlSchemaForm.Unqualified,
DataType = "int")]
        [DataMember]
        public int State
        {
            get { return _state; }
            set { _state = value; }
        }
        [DataMember]
        [XmlElement("ACTIONRESULT", Form = XmlSchemaForm.Unqualified,
DataType = "int")]
        public int ActionResult
        {
            get { return _actionresult; }
            set { _actionresult = value; }
        }
        #endregion XMLProps

        #region XML IO

        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                // The base fragment comes first and the four fields follow in a fixed order; their
                // element names are mixed case, unlike the upper-case XmlElement names.
                return base.XMLStringInternal +
                    VerifyTypeXML +
                    IsInvalidXML +
                    StateXML +
                    ActionResultXML;
            }
        }
        [XmlIgnore]
        public override string XMLClassTag
        {
            get
            {
                return "EventTransaction";
            }
        }
        string ActionResultXML
        {
            get
            {
                return "<ActionResult>" + _actionresult.ToString() + "</ActionResult>";
            }
        }
        string StateXML
        {
            get
            {
                return "<State>" + _state.ToString()+ "</State>";
            }
        }
        string IsInvalidXML
        {
            get
            {
                return "<IsInvalid>" + _isinvalid.ToString() + "</IsInvalid>";
            }
        }
        string VerifyTypeXML
        {
            get
            {
                return "<VerifyType>" + _verifytype.ToString() + "</VerifyType>";
            }
        }
        #endregion XML IO

        #region Constructors
        public EventTransaction():base()
        {
            // Set here as well as in the full constructor, so instances built through the
            // parameterless route, as XmlSerializer builds them, also carry the transaction event
            // type.
            base.EventInfoType = EventInfoTypeEnum.EventTransaction;
        }
        /// <summary>
        /// The verifymethod argument fills VerifyType; ActionResult is not taken here and stays 0
        /// until it is set.
        /// </summary>
        public EventTransaction(DateTime eventtime, int minutestolocal, int pin,
            int isinvalid, int state, int verifymethod):base(){
            base.EventInfoType = EventInfoTypeEnum.EventTransaction;
            base.EventDateTime = eventtime;
            base.MinutesToLocal = minutestolocal;
            this.PIN = pin;
            _isinvalid = isinvalid;
            _state = state;
            _verifytype = verifymethod;
        }
        
        #endregion Constructors

    }
}
