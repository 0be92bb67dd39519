/*
 * Wraps a list of schedule rows, each pairing an integer ID with a weekly-schedule string, for
 * both XmlSerializer and hand-built XML. Rows live in an ArrayList that is filled either through
 * AddScheduleRow or by assigning the array property, which the serializer does when reading. The
 * hand-built fragment wraps each row's own fragment in a Schedule element. With no rows it emits a
 * single empty Schedule element instead of nothing.
 */
using System;
using System.Collections;
using BelriMex.API.Interfaces.BusinessObjects.Enums;
using BelriMex.Utility;
using System.Xml.Serialization;

namespace BelriMex.BusinessObjects
{
    [XmlRoot("SETSCHEDULE")]
    public class SetSchedule : BelriMexXMLBase
    {
        #region member variables
        private ArrayList listSchedules = null;
        #endregion

        #region Constructor
        public SetSchedule()
        {
            listSchedules = new ArrayList();
        }
        #endregion

        #region External Properties

        [XmlElement("SCHEDULE")]
        public SetScheduleRow[] SetScheduleRows
        {
            get
            {
                // Each read returns a fresh array copy, so changing the array's slots does not
                // alter the list, though the row objects themselves are shared.
                SetScheduleRow[] ScheduleCollection = new SetScheduleRow[listSchedules.Count];
                listSchedules.CopyTo(ScheduleCollection);
                return (SetScheduleRow[])ScheduleCollection;
            }
            set
            {
                // A null assignment leaves the current rows in place rather than clearing them;
                // any other array replaces the list entirely.
                if (value == null) { return; }
                SetScheduleRow[] scheduleCollection = (SetScheduleRow[])value;
                listSchedules.Clear();
                foreach (SetScheduleRow dr in scheduleCollection)
                {
                    listSchedules.Add(dr);
                }
            }
        }


        public int AddScheduleRow(SetScheduleRow dr)
        {
            // Returns the zero-based index the row received; duplicates are not checked.
            return listSchedules.Add(dr);
        }
        #endregion


        #region Internal Properties
        [XmlIgnore]
        public override string XMLClassTag
        {
            get { return "Schedules"; }
        }
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string t = "";
                if (listSchedules.Count > 0)
                {
                    // For example, rows ID 3 "MO" and ID 4 "" give
                    // <Schedule><ScheduleID>3</ScheduleID><WeeklySchedule>MO</WeeklySchedule></Schedule><Schedule><ScheduleID>4</ScheduleID><WeeklySchedule
                    // /></Schedule>.
                    foreach (SetScheduleRow dr in SetScheduleRows)
                    {
                        t += "<Schedule>";
                        // Rows contribute XMLStringInternal, not the XMLString that SetUserInfo
                        // rows use, so each Schedule holds only the row's two elements.
                        t += dr.XMLStringInternal;
                        t += "</Schedule>";
                    }
                }
                else
                {
                    t += "<Schedule />";
                }
                return t;
            }
        }

        [XmlIgnore]
        public override BelrimexXMLType GetBelriMexXMLType
        {
            get
            {
                return BelrimexXMLType.SetSchedule;
            }
        }


        #endregion
    }


    public class SetScheduleRow : BelriMexXMLBase
    {
        #region constructor

        private string _weeklySchedule = "";
        private int _scheduleID;

        public SetScheduleRow() { }
        public SetScheduleRow(int ScheduleID, string WeeklySchedule)
        {
            this.ScheduleID = ScheduleID;
            this.WeeklySchedule = WeeklySchedule;
        }


        #endregion
        #region Properties
        [XmlElement("WEEKLYSCHEDULE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "string")]
        public string WeeklySchedule
        {
            // Trimmed on read, not on write, so the stored text keeps its spaces and a null value
            // makes this getter throw.
            get { return _weeklySchedule.Trim(); }
            set { _weeklySchedule = value; }
        }



        [XmlElement("SCHEDULEID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified
            , DataType = "int")]
        public int ScheduleID
        {
            get { return _scheduleID; }
            set { _scheduleID = value; }
        }

        #endregion

        #region Internal Properties
        [XmlIgnore]
        public override string XMLStringInternal
        {
            get
            {
                string xml = this.ScheduleIDXML + this.WeeklyScheduleXML;
                return xml;
            }
        }

        private string WeeklyScheduleXML
        {
            get
            {
                // A schedule of only whitespace trims to empty and is also written as the
                // self-closing element.
                if (this.WeeklySchedule == "")
                {
                    return "<WeeklySchedule />";
                }
                return "<WeeklySchedule>" + this.WeeklySchedule + "</WeeklySchedule>";
            }
        }

        private string ScheduleIDXML
        {
            get
            {
                return "<ScheduleID>" + this.ScheduleID.ToString() + "</ScheduleID>";
            }
        }

        #endregion
    }
}
