/*
 * A card event row: an EventInfoRowBase subclass that adds a card number. Both constructors tag
 * the row as CardEvent, and the full constructor also sets the event time and the local offset.
 * XMLStringInternal appends a CardNumber element to the base output.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
        //*****************************************************************************************
        //IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT
        //When modifiying the DataContract or any of the DataMembers, make sure to update 
        //the KnownType list in the ServiceReference if needed
        //*****************************************************************************************

    [XmlRoot("EVENTCARD")]  
    [DataContractAttribute()]
    public class EventCard:EventInfoRowBase
    {

        /// <summary>
        /// Sets only the event type; the card number stays at 0.
        /// </summary>
        public EventCard()
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CardEvent;
        }

        public EventCard(DateTime EventTime, int MinutesToLocal, int CardNum)
            : base()
        {
            EventInfoType = EventInfoTypeEnum.CardEvent;
            EventDateTime = EventTime;
            // The this. prefix is required because the parameter has the same name as the
            // property.
            this.MinutesToLocal = MinutesToLocal;
            _cardNo = CardNum;

        }

        private int _cardNo = 0;

        /// <summary>
        /// Serialized as CARDNUMBER, with no range check on the value.
        /// </summary>
        [DataMemberAttribute()]
        [XmlElement("CARDNUMBER", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "int")]
        public int CardNumber
        {
            set
            {
                _cardNo = value;
            }
            get
            {
                return _cardNo;
            }
        }

        #region XML Stuff

        private string CardNumberXML
        {
            get
            {
                // Written from the field, which always matches the CardNumber property.
                return "<CardNumber>" + _cardNo.ToString() + "</CardNumber>";
            }
        }

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "EventCard";
            }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                return base.XMLStringInternal + CardNumberXML;
            }
        }
        #endregion
    }

}
