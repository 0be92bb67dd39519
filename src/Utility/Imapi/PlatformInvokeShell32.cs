using System;
using System.Runtime.InteropServices;

namespace BelriMex.Utility.Imapi
{
	/// <summary>
	/// The PlatformID enumeration contains the set of platforms
	/// the class will run on.
	/// </summary>
	public enum PlatformId
	{
		PlatformX86,
		PlatformPowerPC,
		PlatformMac
	};

	/// <summary>
	/// The SHFILEINFO struct contains information about file objects
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct SHFILEINFO
	{
		/// <summary>
		/// Field order and sizes follow the native SHFILEINFO layout; reordering them breaks
		/// marshaling.
		/// </summary>
		public IntPtr hIcon;
		public IntPtr iIcon;
		public uint dwAttributes;
		/// <summary>
		/// 260 characters matches the Windows MAX_PATH buffer size of the native struct.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
		public string szDisplayName;
		/// <summary>
		/// The native type name buffer is fixed at 80 characters; longer names are cut off.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
		public string szTypeName;
	};
}
