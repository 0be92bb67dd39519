using System;
using System.Windows.Forms;
using System.Xml.Serialization;


namespace BelriMex.Utility
{
    /// <summary>
    /// Holds the constants and enums shared by the data mining reports.
    /// </summary>
    public class DataMiningHelper
    {

        public DataMiningHelper()
        {

        }

        //Blank away values larger than this from the toolkit
        public static readonly int VCA_UPPER_BOUND = 65535;

        /// <summary>
        /// How the results will be outputted
        /// </summary>
        public enum GraphType
        {
            /// <summary>
            /// XmlEnum names are the strings written to and read from serialized XML. Changing a
            /// Name breaks reading anything already stored.
            /// </summary>
            [XmlEnum(Name = "Column")]
            Column,
            [XmlEnum(Name = "Pie")]
            Pie,
            [XmlEnum(Name = "Line")]
            Line,
            [XmlEnum(Name = "StackedColumn")]
            StackedColumn
        }           

        /// <summary>
        /// This if the data will be grouped togather by time (for path counter)
        /// </summary>
        public enum Grouping
        {
            [XmlEnum(Name = "None")]
            None,
            [XmlEnum(Name = "Hour")]
            Hour,
            [XmlEnum(Name = "Day")]
            Day,
            [XmlEnum(Name = "FiveMinutes")]
            FiveMinutes,
            [XmlEnum(Name = "FifteenMinutes")]
            FifteenMinutes,
            [XmlEnum(Name = "ThirtyMinutes")]
            ThirtyMinutes,
            [XmlEnum(Name = "TimeOfDay")]
            TimeOfDay,
            [XmlEnum(Name = "DayOfWeek")]
            DayOfWeek
        }

        /// <summary>
        /// What counter we are going to pull from DataMINDAVR Watcher Tower
        /// </summary>
        public enum ReportType
        {
            /// <summary>
            /// None has no XmlEnum attribute, so XmlSerializer uses the member name "None" for it.
            /// </summary>
            None,
            [XmlEnum(Name = "PathCount")]
            PathCount,
            [XmlEnum(Name = "DwellTime")]
            DwellTime,
            [XmlEnum(Name = "POS")]
            POS,
            [XmlEnum(Name = "Heatmap")]
            Heatmap,
            [XmlEnum(Name = "StopCount")]
            StopCount,
            [XmlEnum(Name = "ConnectedPathCount")]
            ConnectedPathCount,
            [XmlEnum(Name = "AverageTimeInArea")]
            AverageTimeInArea,
            [XmlEnum(Name = "LineQueue")]
            LineQueue,
            [XmlEnum(Name = "CustomerWaitTime")]
            CustomerWaitTime,
            [XmlEnum(Name = "SplitTimeInArea")]
            SplitTimeInArea,
            [XmlEnum(Name = "PathHeatMap")]
            PathHeatMap
        }

        /// <summary>
        /// Which type of area we are going to record for
        /// </summary>
        public enum TargetType
        {
            /// <summary>
            /// Values start at 1, so default(TargetType), which is 0, matches no member.
            /// </summary>
            [XmlEnum(Name = "SourceArea")]
            SourceArea = 1,
            [XmlEnum(Name = "TargetArea")]
            TargetArea = 2,
            [XmlEnum(Name = "FilterArea")]
            FilterArea = 3,
            [XmlEnum(Name = "HeatMapArea")]
            HeatMapArea = 4
        }

        /// <summary>
        /// Enum tied to VCA enabled software
        /// </summary>
        public enum VcaClassification
        {
            /// <summary>
            /// Numbers are fixed explicitly. VcaClassification and OncamClassification give Person
            /// and GroupOfPeople different values, so a raw number only has meaning when its source
            /// is known.
            /// </summary>
            Person = 0,
            Vehicle = 1,
            Clutter = 2,
            GroupOfPeople = 3
        }

        public enum OncamClassification
        {
            /// <summary>
            /// SmallObject is 0 here, the value that VcaClassification uses for Person.
            /// </summary>
            SmallObject = 0,
            Person = 1,
            GroupOfPeople = 2,
            LargeObject = 3
        }
    }

    /// <summary>
    /// Package for sending POS terms back/forth between the web service / API
    /// The daemon gets a version of this object when updates are submitted
    /// The pump API gets a version of this object on out request
    /// This version only includes results for search dates - used for submitting requests
    /// </summary>
    public class PosDataShell
    {
        /// <summary>
        /// The POS transaction ID
        /// </summary>
        public string TransactionID { get; set; }

        /// <summary>
        /// Pad beginning of range first
        /// </summary>
        public long StartSearchDate { get; set; }

        /// <summary>
        /// Pad the end of range
        /// </summary>
        public long EndSearchDate { get; set; }

    }

    /// <summary>
    /// This version of POS data includes end times and misc terms.
    /// </summary>
    public class PosData : PosDataShell
    {
        /// <summary>
        /// When the POS transaction started
        /// </summary>
        public DateTime TransactionTime { get; set; }

        /// <summary>
        /// When the POS transaction ended
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Freeform other value that could be useful for customized deployments
        /// </summary>
        public string Misc { get; set; }
    }

    /// <summary>
    /// The central data mining reporting format to be handled across all platforms / exports
    /// </summary>
    public class DMReportCentral
    {
        /// <summary>
        /// The beginning time of the record in UTC
        /// </summary>
        public DateTime StartTimeUTC { get; set; }

        /// <summary>
        /// The end time of the record in UTC
        /// </summary>
        public DateTime EndTimeUTC { get; set; }

        /// <summary>
        /// The friendly zone name of the record
        /// </summary>
        public string ZoneName { get; set; }

        /// <summary>
        /// The DataMINDAVR Watcher Tower counter value for the record
        /// </summary>
        public int DMValue { get; set; }

        /// <summary>
        /// Stores aggregated intervals when grouping times are met. Defaults to __default value.
        /// </summary>
        private string _bucket = "__default";
        
        /// <summary>
        /// Storing the bucket value puts it into a state for pivot tables to input it in appropriate ways
        /// </summary>
        public string BucketDescription
        {
            get
            {
                return _bucket;
            }
            set
            {
                // Assigning null throws here because Trim is called on the value. Until a value is
                // set, the bucket reads "__default".
                _bucket = value.Trim(); //Trim incoming Bucket to removed extraneous white space
            }
        }

        /// <summary>
        /// Which camera (on the HVR) the record is linked to
        /// </summary>
        public int CameraIDOnHVR { get; set; }

        /// <summary>
        /// String for if the source is VCA, Omni-Cam, or None
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// The RUF report type
        /// </summary>
        public string ReportType { get; set; }

        /// <summary>
        /// Optional place holder for some bucket types that have an extra useful value
        /// Value 2 could be used for heat maps that require and x and y point
        /// </summary>
        public int DMValue2
        {
            get; set;
        }

        /// <summary>
        /// Evaluates if the object requirements are met to avoid throwing errors later
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Returns false if either time is MinValue, CameraIDOnHVR is 0, or any of the three
            // strings is blank. A null string throws inside the try and also yields false. DMValue
            // and DMValue2 are not checked, so zero counts still pass.
            bool isValid = true;

            try
            {
                if (StartTimeUTC == DateTime.MinValue)
                {
                    isValid = false;
                }

                if (EndTimeUTC == DateTime.MinValue)
                {
                    isValid = false;
                }

                if (ZoneName.Trim() == "")
                {
                    isValid = false;
                }

                if (CameraIDOnHVR == 0)
                {
                    isValid = false;
                }

                if (Category.Trim() == "")
                {
                    isValid = false;
                }

                if (ReportType.Trim() == "")
                {
                    isValid = false;
                }
            }
            catch (Exception)
            {
                isValid = false;
            }

            return isValid;
        }
    }


    /// <summary>
    /// Slim structure to store info about heatmap point and its hit frequency
    /// </summary>
    public struct HeatPoint
    {
        public int X;
        public int Y;
        /// <summary>
        /// As a byte, intensity is limited to 0-255.
        /// </summary>
        public byte Intensity;

        public HeatPoint(int x, int y, byte intensity)
        {
            this.X = x;
            this.Y = y;
            this.Intensity = intensity;
        }
    }
}
