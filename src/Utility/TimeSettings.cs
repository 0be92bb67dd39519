/*
 * Declares Windows interop structures for time-zone data and process-token privileges, plus a
 * class that turns a named privilege on or off for the current process.
 * RegistryTimeZoneInformation holds the biases and transition dates and can be built from a
 * TimeZoneInformation or from a 44-byte registry value. TokenPrivilegesAccess opens the current
 * process token, looks up the privilege's LUID, and passes a one-entry TOKEN_PRIVILEGE to
 * AdjustTokenPrivileges. Enabling and disabling differ only in the attribute bits sent.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace BelriMex.Utility
{
    public static class TimeSettings
    {
        /// <summary>
        /// Mirrors Windows SYSTEMTIME: eight 16-bit fields, 16 bytes in declaration order. U2
        /// marshals each short as an unsigned 16-bit value.
        /// </summary>
        public struct SystemTime
        {
            [MarshalAs(UnmanagedType.U2)]
            public short Year;

            [MarshalAs(UnmanagedType.U2)]
            public short Month;

            [MarshalAs(UnmanagedType.U2)]
            public short DayOfWeek;

            [MarshalAs(UnmanagedType.U2)]
            public short Day;

            [MarshalAs(UnmanagedType.U2)]
            public short Hour;

            [MarshalAs(UnmanagedType.U2)]
            public short Minute;

            [MarshalAs(UnmanagedType.U2)]
            public short Second;

            [MarshalAs(UnmanagedType.U2)]
            public short Milliseconds;
        }

        /// <summary>
        /// Sequential layout with Unicode names matches Windows TIME_ZONE_INFORMATION: 4 + 64 + 16
        /// + 4 + 64 + 16 + 4 = 172 bytes. Reordering fields or changing SizeConst breaks that
        /// match.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TimeZoneInformation
        {
            /// <summary>
            /// Minutes such that UTC = local time + Bias; for example, a zone at UTC-5 has Bias
            /// 300.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int Bias;

            /// <summary>
            /// ByValTStr embeds a fixed 32-character buffer inline rather than a string pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string StandardName;

            public SystemTime StandardDate;

            [MarshalAs(UnmanagedType.I4)]
            public int StandardBias;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DaylightName;

            public SystemTime DaylightDate;

            [MarshalAs(UnmanagedType.I4)]
            public int DaylightBias;


        }

        /// <summary>
        /// Keeps only the numeric values, with no names. Its fields follow the registry order (all
        /// three biases first), which differs from TimeZoneInformation.
        /// </summary>
        public struct RegistryTimeZoneInformation
        {
            public int Bias;
            public int StandardBias;
            public int DaylightBias;

            public SystemTime StandardDate;

            public SystemTime DaylightDate;
            /// <summary>
            /// Copies the five numeric fields; the two names have no counterpart here.
            /// </summary>
            public RegistryTimeZoneInformation(TimeZoneInformation tzi)
            {
                this.Bias = tzi.Bias;
                this.StandardDate = tzi.StandardDate;
                this.StandardBias = tzi.StandardBias;
                this.DaylightDate = tzi.DaylightDate;
                this.DaylightBias = tzi.DaylightBias;
            }

            /// <summary>
            /// The 44 bytes are three Int32 biases at offsets 0, 4 and 8 (12 bytes), then two
            /// 16-byte SystemTime blocks at 12 and 28, each read as eight Int16 fields 2 bytes
            /// apart.
            /// </summary>
            public RegistryTimeZoneInformation(byte[] bytes)
            {
                // Null or wrong-length input is rejected before any read, so no BitConverter call
                // can run past the end of the array.
                if (bytes == null || bytes.Length != 44)
                {
                    throw new System.ArgumentException("Argument_InvalidREG_TZI_FORMAT");
                }

                // BitConverter uses the machine's byte order, which is little-endian on Windows
                // x86 and x64, matching registry binary data.
                this.Bias = BitConverter.ToInt32(bytes, 0);
                this.StandardBias = BitConverter.ToInt32(bytes, 4);
                this.DaylightBias = BitConverter.ToInt32(bytes, 8);

                // StandardDate spans bytes 12–27: Year at 12, Month at 14, and so on up to
                // Milliseconds at 12 + 7 × 2 = 26.
                this.StandardDate.Year = BitConverter.ToInt16(bytes, 12);
                this.StandardDate.Month = BitConverter.ToInt16(bytes, 14);
                this.StandardDate.DayOfWeek = BitConverter.ToInt16(bytes, 16);
                this.StandardDate.Day = BitConverter.ToInt16(bytes, 18);
                this.StandardDate.Hour = BitConverter.ToInt16(bytes, 20);
                this.StandardDate.Minute = BitConverter.ToInt16(bytes, 22);
                this.StandardDate.Second = BitConverter.ToInt16(bytes, 24);
                this.StandardDate.Milliseconds = BitConverter.ToInt16(bytes, 26);

                // DaylightDate starts at 28 = 12 + 16, so its Milliseconds at 42–43 ends the
                // 44-byte buffer.
                this.DaylightDate.Year = BitConverter.ToInt16(bytes, 28);
                this.DaylightDate.Month = BitConverter.ToInt16(bytes, 30);
                this.DaylightDate.DayOfWeek = BitConverter.ToInt16(bytes, 32);
                this.DaylightDate.Day = BitConverter.ToInt16(bytes, 34);
                this.DaylightDate.Hour = BitConverter.ToInt16(bytes, 36);
                this.DaylightDate.Minute = BitConverter.ToInt16(bytes, 38);
                this.DaylightDate.Second = BitConverter.ToInt16(bytes, 40);
                this.DaylightDate.Milliseconds = BitConverter.ToInt16(bytes, 42);

            }
        }

        /// <summary>
        /// Native 64-bit locally unique identifier, split into two 32-bit halves with the low part
        /// first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LUID
        {
            internal uint LowPart;
            internal uint HighPart;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LUID_AND_ATTRIBUTES
        {
            internal LUID Luid;
            internal uint Attributes;
        }

        /// <summary>
        /// Matches TOKEN_PRIVILEGES with room for exactly one entry inline, so PrivilegeCount has
        /// to stay 1 for the native side to read no further than this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct TOKEN_PRIVILEGE
        {

            internal uint PrivilegeCount;
            internal LUID_AND_ATTRIBUTES Privilege;

        }

        public class TokenPrivilegesAccess
        {
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public extern static int OpenProcessToken(IntPtr ProcessHandle, int DesiredAccess, ref IntPtr tokenhandle);

            [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
            public extern static IntPtr GetCurrentProcess();

            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public extern static int LookupPrivilegeValue(string lpsystemname, string lpname,
       [MarshalAs(UnmanagedType.Struct)]ref LUID lpLuid);

            /// <summary>
            /// Access-right bit flags combined with OR; the calls below request
            /// TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY = 0x20 | 0x08 = 0x28.
            /// </summary>
            public const int TOKEN_ASSIGN_PRIMARY = 0x00000001;
            public const int TOKEN_DUPLICATE = 0x00000002;
            public const int TOKEN_IMPERSONATE = 0x00000004;
            public const int TOKEN_QUERY = 0x00000008;
            public const int TOKEN_QUERY_SOURCE = 0x00000010;
            public const int TOKEN_ADJUST_PRIVILEGES = 0x00000020;
            public const int TOKEN_ADJUST_GROUPS = 0x00000040;
            public const int TOKEN_ADJUST_DEFAULT = 0x00000080;

            /// <summary>
            /// Attribute bits for a privilege entry; SE_PRIVILEGE_ENABLED is the only one this
            /// class sets.
            /// </summary>
            public const uint SE_PRIVILEGE_ENABLED_BY_DEFAULT = (0x00000001);
            public const uint SE_PRIVILEGE_ENABLED = (0x00000002);
            public const uint SE_PRIVILEGE_REMOVED = (0x00000004);
            public const uint SE_PRIVILEGE_USED_FOR_ACCESS = (0x80000000);

            /// <summary>
            /// With disableprivs 0, Newstate is applied as given. Passing IntPtr.Zero for the
            /// previous-state and return-length pointers asks for no old state back.
            /// </summary>
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public extern static int AdjustTokenPrivileges(IntPtr tokenhandle, int disableprivs,
       [MarshalAs(UnmanagedType.Struct)]ref TOKEN_PRIVILEGE Newstate, int bufferlength, IntPtr PreivousState,
                                IntPtr Returnlength);

            /// <summary>
            /// Runs open token, look up LUID, adjust privileges, in that order, because each step
            /// consumes the previous one's output (hToken, then luid).
            /// </summary>
            public static bool EnablePrivilege(string privilege)
            {
                try
                {
                    TOKEN_PRIVILEGE tp = new TOKEN_PRIVILEGE();
                    LUID luid = new LUID();
                    IntPtr hToken = IntPtr.Zero;

                    OpenProcessToken(GetCurrentProcess(),
                            TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref hToken);

                    // A null system name looks the privilege up on the local machine, turning a
                    // name such as SeSystemtimePrivilege into its LUID.
                    LookupPrivilegeValue(null, privilege, ref luid);

                    // One entry whose attributes are SE_PRIVILEGE_ENABLED (0x2), which switches
                    // the privilege on in the token.
                    tp.PrivilegeCount = 1;
                    tp.Privilege.Attributes = SE_PRIVILEGE_ENABLED;
                    tp.Privilege.Luid = luid;
                    AdjustTokenPrivileges(hToken, 0, ref tp,
                        1024,
                                IntPtr.Zero, IntPtr.Zero);

                    // The result reflects only whether an exception was thrown, for example when a
                    // DLL or entry point cannot be loaded; the integer results of the native calls
                    // do not affect it.
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>
            /// Same three steps as EnablePrivilege, differing only in the attributes of the single
            /// entry.
            /// </summary>
            public static bool DisablePrivilege(string privilege)
            {
                try
                {
                    TOKEN_PRIVILEGE tp = new TOKEN_PRIVILEGE();
                    LUID luid = new LUID();
                    IntPtr hToken = IntPtr.Zero;

                    OpenProcessToken(GetCurrentProcess(), TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, ref hToken);

                    LookupPrivilegeValue(null, privilege, ref luid);

                    tp.PrivilegeCount = 1;
                    // Attributes stays 0 from the new TOKEN_PRIVILEGE, and an entry without
                    // SE_PRIVILEGE_ENABLED makes AdjustTokenPrivileges disable that privilege.
                    tp.Privilege.Luid = luid;
                    AdjustTokenPrivileges(hToken, 0, ref tp,
                        1024, IntPtr.Zero, IntPtr.Zero);

                    return true;
                }
                catch
                {
                    return false;
                }

            }
        }

    }
}
