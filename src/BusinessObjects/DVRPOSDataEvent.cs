/*
 * Represents a DVR event that carries a list of POS terminal entries. Terminals added through
 * AddTerminal are stamped with this event's EventDateTime and MinutesToLocal at the moment they
 * are added, so set those values on the event first. GetCentralLog turns each terminal into a
 * CentralLog carrying the event's time. XMLStringInternal appends each terminal's XMLString after
 * the base content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;

namespace BelriMex.BusinessObjects
{
    //*****************************************************************************************
    //IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT**IMPORTANT
    //When modifiying the DataContract or any of the DataMembers, make sure to update 
    //the KnownType list in the ServiceReference if needed
    //*****************************************************************************************
    [XmlRoot("DVRPOSDATAEVENT")]
    [DataContractAttribute()]
    public class DVRPOSDataEvent : DVREventInfoBase
    {

        public DVRPOSDataEvent()
            : base()
        {
            // Both constructors create the list; every member below dereferences it without a null
            // check.
            listTerminals = new ArrayList();
            EventDateTime = DateTime.UtcNow;
            EventInfoType = EventInfoTypeEnum.DVREventPOSData;
        }

        public DVRPOSDataEvent(string dvrname, List<string> dvrIP, string username, string password)
            : base(dvrname, dvrIP, username, password)
        {
            listTerminals = new ArrayList();
            EventInfoType = EventInfoTypeEnum.DVREventPOSData;
            EventDateTime = DateTime.UtcNow;
        }

        private ArrayList listTerminals = null;

        /// <summary>
        /// The getter builds a fresh array on each call, so editing that array does not change the
        /// list. The setter ignores null and otherwise replaces the whole list.
        /// </summary>
        [XmlElement("DVRPOSTERMINALSIGNALLOSS")]
        public DVRPOSTerminalSignalLoss[] DVRSignalLossTerminals
        {
            get
            {
                DVRPOSTerminalSignalLoss[] sa = new DVRPOSTerminalSignalLoss[listTerminals.Count];
                listTerminals.CopyTo(sa);
                return sa;
            }
            set
            {
                if (value == null) return;
                listTerminals.Clear();
                DVRPOSTerminalSignalLoss[] sigarray = value;
                foreach (DVRPOSTerminalSignalLoss sig in sigarray)
                {
                    listTerminals.Add(sig);
                }
            }
        }

        /// <summary>
        /// newT is built with the event's time and offset and is stored in place of the terminal
        /// that was passed in.
        /// </summary>
        public int AddTerminal(DVRPOSTerminalSignalLoss t)
        {
            DVRPOSTerminalSignalLoss newT = new DVRPOSTerminalSignalLoss(t.TerminalNumber);
            newT.EventTimeUTC = EventDateTime;
            newT.MinutesToLocal = MinutesToLocal;
            newT.IsReceivingData = t.IsReceivingData;
            newT.TerminalNumber = t.TerminalNumber;

            // Returns the zero-based index from ArrayList.Add. Duplicate terminal numbers are not
            // detected.
            return listTerminals.Add(newT);
        }

        /// <summary>
        /// Builds a terminal marked as not receiving data, then passes it to the overload above,
        /// which rebuilds it from the event's current time and offset.
        /// </summary>
        public int AddTerminal(string TerminalNumber)
        {
            DVRPOSTerminalSignalLoss t = new DVRPOSTerminalSignalLoss();
            t.TerminalNumber = TerminalNumber;
            t.IsReceivingData = false;
            t.EventTimeUTC = EventDateTime;
            t.MinutesToLocal = MinutesToLocal;

            return AddTerminal(t);
        }

        public int AddTerminal(string TerminalNumber, bool IsReceivingData)
        {
            DVRPOSTerminalSignalLoss t = new DVRPOSTerminalSignalLoss(TerminalNumber, IsReceivingData);
            t.EventTimeUTC = EventDateTime;
            t.MinutesToLocal = MinutesToLocal;

            // Unlike the overload that takes a terminal, this one stores t itself rather than a
            // rebuilt copy.
            return listTerminals.Add(t);
        }

        public override ICentralLog[] GetCentralLog()
        {
            CentralLog[] cl = null;

            // With no terminals the method returns null, not an empty array, so callers must check
            // for null.
            if (listTerminals.Count > 0)
            {
                cl = new CentralLog[listTerminals.Count];
                int j = 0;
                foreach (DVRPOSTerminalSignalLoss t in listTerminals)
                {
                    CentralLog c = t.GetCentralLog();
                    // Each log entry takes the event's time, overriding whatever time the terminal
                    // supplied.
                    c.EventDateTime = EventDateTime;
                    cl[j] = c;
                    j++;
                }
            }

            return cl;

        }

        #region XML Stuff

        [XmlIgnore()]
        public override string XMLClassTag
        {
            get
            {
                return "DVRPOSDataEvent";
            }
        }

        [XmlIgnore()]
        public override string XMLStringInternal
        {
            get
            {
                string r = "";
                r = r + base.XMLStringInternal;

                if (listTerminals.Count > 0)
                {
                    foreach (DVRPOSTerminalSignalLoss t in DVRSignalLossTerminals)
                    {
                        r = r + t.XMLString;
                    }
                }
                else
                {
                    // An empty list still writes a self-closing element, so the terminal tag is
                    // always present in the output.
                    r = r + "<DVRPOSTerminalSignalLoss />";
                }
                return r;
            }
        }

        #endregion
    }
}
