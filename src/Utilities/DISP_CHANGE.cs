namespace BelriMex.Utilities
{
    /// <summary>
    /// The results of ChangeDisplaySettingsEx.
    /// </summary>
    public enum DISP_CHANGE
    {
        Successful = 0,
        Restart = 1,
        Failed = -1,
        BadMode = -2,
        BadParam = -5
    }
}
