using System;
using System.Linq;

using BelriMex.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects;
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.CentralMonitor.Interface
{
    /// <summary>
    /// Central Monitor Log Data class.
    /// </summary>
    public class CMLogdata
    {
        /// <summary>
        /// Defaults for an object from the parameterless constructor: informational Systeminfo
        /// entry, written to both logs, empty description.
        /// </summary>
        private CentralLogTypeEnum2 _entryType = CentralLogTypeEnum2.Informational;
        private String _desc = "";
        private bool _emailThisEntry = false;
        private HVRLogEntryEnum2 _logWhere = HVRLogEntryEnum2.CentralAndSystemLog;
        private CentralLogCategoryEnum2 _cat = CentralLogCategoryEnum2.Systeminfo;


        /// <summary>
        /// Constructor
        /// </summary>
        public CMLogdata()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cat">CentralLogCategoryEnum2</param>
        /// <param name="type">CentralLogTypeEnum2</param>
        /// <param name="logwhere">HVRLogEntryEnum2</param>
        /// <param name="desc">String</param>
        public CMLogdata(CentralLogCategoryEnum2 cat, CentralLogTypeEnum2 type, HVRLogEntryEnum2 logwhere, String desc)
        {
            // Setting through the properties runs their rules, such as trimming the description.
            this.Category = cat;
            this.LogEntryType = type;
            this.LogEntryWhere = logwhere;
            this.Description = desc;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cat">CentralLogCategoryEnum2</param>
        /// <param name="type">CentralLogTypeEnum2</param>
        /// <param name="logwhere">HVRLogEntryEnum2</param>
        /// <param name="desc">String</param>
        /// <param name="email">Bool. True to email this description.</param>
        public CMLogdata(CentralLogCategoryEnum2 cat, CentralLogTypeEnum2 type, HVRLogEntryEnum2 logwhere, String desc, bool email)
        {
            this.Category = cat;
            this.LogEntryType = type;
            this.LogEntryWhere = logwhere;
            this.Description = desc;
            // The flag is stored, but EmailThisEntry ignores it.
            this._emailThisEntry = email;
        }

        /// <summary>
        /// Property to set or get if we should email this entry.
        /// </summary>
        public bool EmailThisEntry
        {
            get
            {
                // Always true, whatever was stored.
                return true;
            }
            set
            {
                // Always stores true; the value assigned is ignored.
                this._emailThisEntry = true;
            }
        }

        /// <summary>
        /// Set or get the category type.
        /// </summary>
        public CentralLogCategoryEnum2 Category
        {
            get
            {
                return this._cat;
            }
            set
            {
                this._cat = value;
            }
        }
        /// <summary>
        /// Set or get the description.
        /// </summary>
        public String Description
        {
            get
            {
                return this._desc;
            }
            set
            {
                // Trims on set; a null value throws NullReferenceException.
                this._desc = value.Trim();
            }
        }

        /// <summary>
        /// Set or get the log entry type.
        /// </summary>
        public CentralLogTypeEnum2 LogEntryType
        {
            get
            {
                return this._entryType;
            }
            set
            {
                this._entryType = value;
            }
        }

        /// <summary>
        /// Set or get where to log entry to.
        /// </summary>
        public HVRLogEntryEnum2 LogEntryWhere
        {
            get
            {
                return this._logWhere;
            }
            set
            {
                this._logWhere = value;
            }
        }


        /// <summary>
        /// Function to return an EventInfoRowBase child.
        /// </summary>
        /// <returns>EventInfoRowBase child</returns>
        public EventInfoRowBase GetEventRowBase()
        {
            return this.GetCentralLog();
        }

        /// <summary>
        /// Function to return a CentralLog object from the data.
        /// </summary>
        /// <returns>CentralLog object</returns>
        public CentralLog GetCentralLog()
        {
            // The source is always "SYSTEM", and the time is UTC at the moment of the call, not
            // when this object was made.
            return new CentralLog(this._cat, this._entryType, this._desc, "SYSTEM", DateTime.UtcNow, this._logWhere); 
        }
    }
}
