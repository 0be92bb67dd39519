/*
 * Names three file dialog kinds: save file, open file, open folder.
 */
namespace BelriMex.Utilities
{
    public enum DialogType
    {
        SaveFile,
        OpenFile,
        OpenFolder
    }
}
