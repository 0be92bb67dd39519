/*
 * Defines the data contracts for a data-mining report and the values exchanged with it: report
 * settings with their target areas and date ranges, dwell-time buckets, heat map results and
 * per-object time totals. Each type is a plain property bag marked for DataContract serialization,
 * and all but ObjectTimeReturnValue are also marked Serializable. DataMiningReport adds a copy
 * constructor and ID-based equality, so two instances with the same ID match in lists and hash
 * sets even when their other settings differ.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace BelriMex.DataMining.WCFClientService.DataObjects
{
    [Serializable]
    [DataContract]
    public class DataMiningReport
    {
        public DataMiningReport() { }

        /// <summary>
        /// Copies every property of Obj. Only DateRanges gets a fresh list. TargetAreas,
        /// LogicalDateRanges, CompareList, DwellTimeBuckets, ScheduleDates, RecipientList and the
        /// ReportImage array are shared with Obj, so changing their contents through either report
        /// shows in both. Obj.DateRanges must not be null, since the loop below enumerates it.
        /// </summary>
        public DataMiningReport(DataMiningReport Obj)
        {
            this.ID = Obj.ID;
            this.Name = Obj.Name;
            this.FullName = Obj.FullName;
            this.Description = Obj.Description;
            this.Category = Obj.Category;
            this.IsReport = Obj.IsReport;
            this.CameraID = Obj.CameraID;
            this.DvrIP = Obj.DvrIP;
            this.ReportType = Obj.ReportType;
            this.GroupBy = Obj.GroupBy;
            this.GraphType = Obj.GraphType;
            this.TargetAreas = Obj.TargetAreas;
            this.DateRanges = new List<DateRange>();
            // Adding the items to a new list lets the copy add, remove or reorder ranges without
            // changing the list held by Obj.
            foreach (DateRange dr in Obj.DateRanges)
            {
                this.DateRanges.Add(dr);
            }
            
            this.LogicalDateRanges = Obj.LogicalDateRanges;
            this.TimeFilter = Obj.TimeFilter;
            this.CameraImagePosition = Obj.CameraImagePosition;
            this.DataDirectory = Obj.DataDirectory;
            this.MinimumDwellTime = Obj.MinimumDwellTime;
            this.RestrictSceneEntry = Obj.RestrictSceneEntry;
            this.TrackUniqueOnly = Obj.TrackUniqueOnly;
            this.CompareList = Obj.CompareList;
            this.CombineCompareList = Obj.CombineCompareList;
            this.DwellTimeBuckets = Obj.DwellTimeBuckets;
            this.ScheduleDates = Obj.ScheduleDates;
            this.RecipientList = Obj.RecipientList;
            this.ReportImage = Obj.ReportImage;
            this.ExportExcel = Obj.ExportExcel;
            this.ReportToCentral = Obj.ReportToCentral;
            this.ExtraData = Obj.ExtraData;
            this.DisplayName = Obj.DisplayName;
            this.ScheduledReportFolder = Obj.ScheduledReportFolder;
        }

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string FullName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public bool IsReport { get; set; }

        [DataMember]
        public int CameraID { get; set; }

        [DataMember]
        public string DvrIP { get; set; }

        [DataMember]
        public BelriMex.Utility.DataMiningHelper.ReportType ReportType { get; set; }

        [DataMember]
        public BelriMex.Utility.DataMiningHelper.Grouping GroupBy { get; set; }

        [DataMember]
        public BelriMex.Utility.DataMiningHelper.GraphType GraphType { get; set; }

        [DataMember]
        public List<DataMiningTarget> TargetAreas { get; set; }

        [DataMember]
        //this is a partial range selected by the user in the main application
        public List<DateRange> DateRanges { get; set; }

        [DataMember]
        //this is a collection of ranges that span the partial ranges and the complete range if necassary.
        //it is used to determine restricted behavior based on the complete time span of the report.
        public List<DateRange> LogicalDateRanges { get; set; }

        /// <summary>
        /// Nullable, unlike the entries of the range lists, so a report can carry no time filter at
        /// all.
        /// </summary>
        [DataMember]
        public DateRange? TimeFilter { get; set; }

        /// <summary>
        /// A System.Drawing.Rectangle, so its position and size are whole numbers, unlike the
        /// double coordinates of DataMiningTarget.
        /// </summary>
        [DataMember]
        public Rectangle CameraImagePosition { get; set; }

        [DataMember]
        public string DataDirectory { get; set; }

        [DataMember]
        public int MinimumDwellTime { get; set; }

        [DataMember]
        public bool RestrictSceneEntry { get; set; }

        [DataMember]
        public bool TrackUniqueOnly { get; set; }

        [DataMember]
        public List<Guid> CompareList { get; set; }

        [DataMember]
        public bool CombineCompareList { get; set; }

        [DataMember]
        public List<DwellBucket> DwellTimeBuckets { get; set; }

        [DataMember]
        public List<ScheduleDate> ScheduleDates { get; set; }

        [DataMember]
        public List<string> RecipientList { get; set; }

        [DataMember]
        public byte[] ReportImage { get; set; }

        [DataMember]
        public bool ExportExcel { get; set; }

        [DataMember]
        public bool ReportToCentral { get; set; }

        [DataMember]
        public string ExtraData { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string ScheduledReportFolder { get; set; }

        /// <summary>
        /// Returns Name unchanged, so a report with a null Name yields a null string here.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Equality is by ID only and requires the exact type, so a subclass instance is never
        /// equal; GetHashCode is overridden to match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The exact type test rejects null and every other type first, so the cast below
            // cannot produce null.
            if (obj == null || obj.GetType() != typeof(DataMiningReport))
                return false;

            DataMiningReport t = obj as DataMiningReport;
            return t.ID == this.ID;
        }

        /// <summary>
        /// Hashing only ID keeps reports with the same ID in the same hash bucket, whatever their
        /// other settings.
        /// </summary>
        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }
    }

    /// <summary>
    /// One target area of a report, given by a name, a TargetType, a double-precision X, Y, Width
    /// and Height, and an optional InnerSource rectangle.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DataMiningTarget
    {
        [DataMember]
        public Guid ID { get; set; }
        
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public BelriMex.Utility.DataMiningHelper.TargetType TargetType { get; set; }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }

        [DataMember]
        public DataMiningRect InnerSource { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// Double-precision rectangle; the four-argument constructor stores the values exactly as
    /// given.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DataMiningRect
    {
        public DataMiningRect() { }

        public DataMiningRect(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Width { get; set; }

        [DataMember]
        public double Height { get; set; }
    }

    /// <summary>
    /// Groups tracked object IDs under a DwellRange. The constructor starts ObjectIDs empty and
    /// NumberOfDwellers is derived from it, so a new bucket reports 0 dwellers and one holding IDs
    /// 4, 9 and 12 reports 3.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DwellBucket
    {
        public DwellBucket()
        {
            this.ObjectIDs = new List<long>();
        }

        [DataMember]
        public DwellRange DwellRange { get; set; }

        [DataMember]
        public List<long> ObjectIDs { get; set; }

        [DataMember]
        public double TotalTimeInMinutes { get; set; }
        
        [DataMember]
        public List<DateRange> VideoClipBookMarks { get; set; }

        /// <summary>
        /// Serialized as a data member but computed: the getter counts ObjectIDs, and the empty
        /// setter exists only so a serializer can write the property, with any incoming value
        /// discarded. Duplicate IDs are each counted, and a null ObjectIDs list makes the getter
        /// throw.
        /// </summary>
        [DataMember]
        public int NumberOfDwellers 
        {
            get
            {
                return ObjectIDs.Count();
            }
            set { }
        }
    }

    /// <summary>
    /// Pairs a dwell bucket with the date range it belongs to; the two-argument constructor stores
    /// both as given.
    /// </summary>
    [Serializable]
    [DataContract]
    public class DwellBucketWithTime
    {
        public DwellBucketWithTime() { }
        public DwellBucketWithTime(DwellBucket dwellBucket, DateRange dateRange)
        {
            this.DwellBucket = dwellBucket;
            this.DateRange = dateRange;
        }

        [DataMember]
        public DwellBucket DwellBucket { get; set; }

        [DataMember]
        public DateRange DateRange { get; set; }
    }

    /// <summary>
    /// Result of a heat map request: image bytes, two integer counts and an array of doubles. The
    /// class only carries them and computes nothing.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class HeatMapReturnValue
    {
        public HeatMapReturnValue() { }

        [DataMember]
        public byte[] ImageArray { get; set; }

        [DataMember]
        public int MaxCount { get; set; }

        [DataMember]
        public int MinCount { get; set; }

        [DataMember]
        public double[] Percentages { get; set; }
    }

    /// <summary>
    /// Pairs an object ID with a number of seconds. Unlike the other types here it has no
    /// Serializable attribute and is marked only for data contract serialization.
    /// </summary>
    [DataContract]
    public class ObjectTimeReturnValue
    {
        public ObjectTimeReturnValue() { }

        public ObjectTimeReturnValue(Int64 objectId, int seconds)
        {
            this.ObjectID = objectId;
            this.NumberOfSeconds = seconds;
        }

        [DataMember]
        public Int64 ObjectID { get; set; }

        [DataMember]
        public int NumberOfSeconds { get; set; }
    }
}
