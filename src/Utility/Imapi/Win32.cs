/*
 * Declares shell32's SHGetFileInfo for interop, with flags to request a file's icon: SHGFI_ICON is
 * combined with SHGFI_LARGEICON or SHGFI_SMALLICON, and results land in the SHFILEINFO passed by
 * ref.
 */
using System;
using System.Runtime.InteropServices;

namespace BelriMex.Utility.Imapi
{
    internal class Win32
    {

        /// SHGetFileInfo flags ///
        public const uint SHGFI_ICON = 0x100;     // get icon 
        public const uint SHGFI_LARGEICON = 0x0;    // get large icon 
        public const uint SHGFI_SMALLICON = 0x1;    // get small icon 

        
        #region Get Files Icon
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
        #endregion

    }
}
