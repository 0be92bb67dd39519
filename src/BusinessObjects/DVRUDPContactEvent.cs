/*
 * Builds an event that carries a list of UDP board contacts on top of the DVR event data from
 * DVREventInfoBase, and tags it with the DVRUDPContactEvent info type. Contacts come in through
 * AddContact or through the DVRUDPContacts array setter that the serializers use. They go out as
 * array copies, as hand-built XML fragments, or as the flattened camera ids of all contacts. The
 * contact list is the only state, and the array accessors create it again when it is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using BelriMex.BusinessObjects;
using System.Runtime.Serialization;



#region Namespace BelriMex.BusinessObjects

namespace BelriMex.BusinessObjects
{
    /// <summary>
    /// A UDPebent used when a board contact is restarted and you need to track multiple end/start events
    /// </summary>
    [DataContract]
    [XmlRootAttribute("DVRUDPCONTACTEVENT")]
    public class DVRUDPContactEvent : DVREventInfoBase
    {
        /// <summary>
        /// Holds contacts in insertion order; the array property, the XML string and CameraIds all
        /// read from this list.
        /// </summary>
        private List<UDPBoardContact> listContacts = new List<UDPBoardContact>();
        public DVRUDPContactEvent()
            : base()
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRUDPContactEvent;
            // Stamps the event with the current UTC time; the overload that takes EventDateTime
            // uses the given value instead.
            this.EventDateTime = System.DateTime.UtcNow;
        }

        public DVRUDPContactEvent(string dvrname, List<string> dvrIP, string username, string password)
            : base(dvrname, dvrIP, username, password)
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRUDPContactEvent;
            this.EventDateTime = System.DateTime.UtcNow;
        }

        public DVRUDPContactEvent(string dvrname, List<string> dvrIP, string username, string password, System.DateTime EventDateTime)
            : base(dvrname, dvrIP, username, password)
        {
            this.EventInfoType = BelriMex.API.Interfaces.BusinessObjects.Enums.EventInfoTypeEnum.DVRUDPContactEvent;
            this.EventDateTime = EventDateTime;
        }



        [DataMember]
        [XmlElement("UDPBOARDCONTACT")]
        public UDPBoardContact[] DVRUDPContacts
        {
            get
            {
                if (listContacts == null)
                {
                    listContacts = new List<UDPBoardContact>();
                }
                // Returns a new array on each call, so changing that array does not change the
                // list, but the contact objects themselves are shared.
                UDPBoardContact[] a = new UDPBoardContact[listContacts.Count];
                listContacts.CopyTo(a);
                return a;
            }
            set
            {
                // A null assignment leaves the current contacts untouched; any other array
                // replaces the whole list and keeps the same contact instances.
                if (value == null)
                {
                    return;
                }
                else
                {
                    if (listContacts == null)
                    {
                        listContacts = new List<UDPBoardContact>();
                    }
                    listContacts.Clear();
                    UDPBoardContact[] a = value;
                    foreach (UDPBoardContact t in a)
                    {
                        listContacts.Add(t);
                    }
                }
            }
        }

        public void AddContact(UDPBoardContact c)
        {
            listContacts.Add(c);
        }



        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "DVRUDPContactEvent"; }
        }



        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string sRetVal = "";
                sRetVal += base.XMLStringInternal;

                // An empty list still writes a self-closing UDPBoardContact element, so the output
                // carries a contact node either way.
                if (listContacts.Count > 0)
                {
                    foreach (UDPBoardContact c in this.DVRUDPContacts)
                    {
                        sRetVal += c.XMLString;
                    }
                }
                else
                {
                    sRetVal += "<UDPBoardContact />";
                }
                return sRetVal;
            }
        }


        public override IEnumerable<int> CameraIds
        {
            get {
                // Joins each contact's camera array in list order and keeps repeats: contacts with
                // cameras {1,2} and {2,5} give {1,2,2,5}. With no contacts an empty array is
                // returned.
                return (listContacts != null && listContacts.Count > 0 ?
                    this.listContacts.Select(c => c.CamerasAssociated).Aggregate((total, next) => total.Concat(next).ToArray())
                    : new int[0] );
            }
        }
    }
}
#endregion Namespace BelriMex.BusinessObjects
