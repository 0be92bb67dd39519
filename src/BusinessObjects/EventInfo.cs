/*
 * Holds an ordered collection of event rows and serializes it, either through XmlSerializer as
 * repeated ROW elements or by hand as Row-wrapped XML. Rows live in a private ArrayList created by
 * the constructor. EventInfoRows returns snapshots of that list and replaces its contents on set,
 * and the Add methods append to it. GetCentralLogEventInfo walks the rows and gathers the central
 * log entries each one yields into a new EventInfo.
 */
#region Usings
using System;
using System.Collections;
using System.Collections.Generic;

// References to Interface Layer.
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.API.Interfaces.BusinessObjects.HVR_DVR;

using System.Xml;
using System.Xml.Serialization;
#endregion

namespace BelriMex.BusinessObjects
{
    #region EventInfo

    [XmlRootAttribute("EVENTINFO", Namespace = "", IsNullable = false)]
    public class EventInfo : BelriMexXMLBase
    {
        #region Constructors

        public EventInfo()
        {
            listEvents = new ArrayList();
        }
        #endregion


        #region Properties

        [XmlElement("ROW")]
        public EventInfoRowBase[] EventInfoRows
        {
            get
            {
                // A new array is built on each read, so changing it does not change the list,
                // though the row objects themselves are shared.
                EventInfoRowBase[] arrEventInfoRows = new EventInfoRowBase[listEvents.Count];
                listEvents.CopyTo(arrEventInfoRows);
                return arrEventInfoRows;
            }
            set
            {
                // A null assignment is ignored and keeps the current rows; any other array
                // replaces them all.
                if (value == null)
                {
                    return;
                }
                EventInfoRowBase[] arrEventInfoRows = value;
                listEvents.Clear();
                foreach (EventInfoRowBase eir in arrEventInfoRows)
                {
                    listEvents.Add(eir);
                }
            }
        }


        #endregion


        #region Methods

        public int AddEventInfoRow(EventInfoRowBase er)
        {
            // Returns the zero-based index the row received in the list.
            return listEvents.Add(er);
        }


        /// <summary>
        /// Appends the other object's rows after the existing ones, so both objects then hold the
        /// same row instances.
        /// </summary>
        public void AddEventInfoRowsFromEventInfo(EventInfo evInfo)
        {
            foreach (EventInfoRowBase ei in evInfo.EventInfoRows)
            {
                this.AddEventInfoRow(ei);
            }
        }


        /// <summary>
        /// Rows whose GetCentralLog returns null add nothing. The foreach casts each returned entry
        /// to CentralLog, so an entry of another ICentralLog type throws InvalidCastException.
        /// </summary>
        public EventInfo GetCentralLogEventInfo()
        {
            EventInfo retVal = new EventInfo();

            if (this.listEvents != null && this.listEvents.Count > 0)
            {
                foreach (EventInfoRowBase evInfo in this.listEvents)
                {
                    ICentralLog[] centLogs = evInfo.GetCentralLog();
                    if (centLogs != null)
                    {
                        foreach (CentralLog centLog in centLogs)
                        {
                            retVal.AddEventInfoRow(centLog);
                        }
                    }
                }
            }

            return retVal;
        }
        #endregion


        #region Methods:  XMLString building and Parsing

       

        [XmlIgnore]
        public override String XMLStringInternal
        {
            get
            {
                String xmlStr = "";
                if (listEvents.Count > 0)
                {
                    foreach (EventInfoRowBase ev in EventInfoRows)
                    {
                        xmlStr += "<Row>";
                        xmlStr += ev.XMLString;
                        xmlStr += "</Row>";
                    }
                }
                else
                {
                    // An empty collection still yields one self-closing Row element rather than an
                    // empty string.
                    xmlStr += "<Row />";
                }
                
                return xmlStr;
            }
        }

        [XmlIgnore]
        public override String XMLClassTag
        {
            get 
            { 
                return "EventInfo"; 
            }
        }


        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get { return BelrimexXMLType.EventInfo; }
        }


        #endregion


        #region Attributes

        /// <summary>
        /// Set in the constructor, so it is not null afterwards; items enter only through the
        /// EventInfoRowBase-typed add and set paths.
        /// </summary>
        private ArrayList listEvents;

        #endregion

    }

    #endregion
}
