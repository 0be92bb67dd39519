/*
 * Type values for ICentralLog.Type: 1–3 are defined, -1 marks Unknown, and 0 has no member.
 */
namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
    public enum CentralLogTypeEnum2
    {
        Unknown = -1,
        Informational = 1, 
        Warning = 2, 
        CriticalError = 3
    }
}
