// ReSharper disable once CheckNamespace
namespace BelriMex.API.Interfaces.BusinessObjects.Enums
{
	/// <summary>
	/// Values for ICentralLog.HVRLogEntry. CentralAndSystemLog (2) is its own value, not the
	/// bitwise OR of 0 and 1.
	/// </summary>
	public enum HVRLogEntryEnum2
    {
		Unknown = -1,

        CentralLog = 0,

        SystemLog = 1,

        CentralAndSystemLog = 2,

        HealthMonitor = 3
    }
}
