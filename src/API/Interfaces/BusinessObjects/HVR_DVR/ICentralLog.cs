/*
 * Describes one central log entry with text fields Source and Description. Its category, type and
 * HVR log entry are each exposed twice, as an enum and as an int. It is also XML-serializable
 * through IClassXML.
 */
using BelriMex.API.Interfaces.BusinessObjects.Enums;

namespace BelriMex.API.Interfaces.BusinessObjects.HVR_DVR
{
    public interface ICentralLog : IClassXML
    {
        bool AllValuesSet { get; }

        CentralLogCategoryEnum2 Category { get; set; }

        int CategoryINT { get; set; }

        string Description { get; set; }

        ICentralLog[] GetCentralLog();

        HVRLogEntryEnum2 HVRLogEntry { get; set; }

        int HVRLogEntryINT { get; set; }

        string Source { get; set; }

        CentralLogTypeEnum2 Type { get; set; }

        int TypeINT { get; set; }
    }
}
