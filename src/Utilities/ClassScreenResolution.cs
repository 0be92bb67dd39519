/*
 * Lists display adapters and their modes, and changes a display's resolution through user32 calls.
 * ScreenResolution finds an adapter by its enumeration index with EnumDisplayDevices and reads
 * modes with EnumDisplaySettings. It applies a mode with ChangeDisplaySettingsEx in two steps: a
 * CDS_TEST call first, then a CDS_UPDATEREGISTRY call if the test did not report Failed, BadParam
 * or BadMode. Mode positions returned by DisplayModes and IsModeSupported line up with the modeNum
 * taken by GetDeviceMode and by the index-based ChangeDisplayMode. Each attempt's result is kept
 * in Last_Error, and message boxes appear only when IsDebugging is true.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;

namespace BelriMex.Utilities
{
    class User_32
    {
        /// <summary>
        /// Passed as the mode number to EnumDisplaySettings to read the mode currently in use
        /// instead of an entry from the mode list.
        /// </summary>
        public const int ENUM_CURRENT_SETTINGS = -1;
        /// <summary>
        /// Applies the change and also stores it in the registry, so it persists.
        /// </summary>
        public const int CDS_UPDATEREGISTRY = 0x01;
        /// <summary>
        /// Only asks whether the mode could be set; the display is not changed.
        /// </summary>
        public const int CDS_TEST = 0x02;
        public const int DISP_CHANGE_SUCCESSFUL = 0;
        public const int DISP_CHANGE_RESTART = 1;
        public const int DISP_CHANGE_FAILED = -1;

        [DllImport("user32.dll")]
        public static extern bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

        /// <summary>
        /// Returns nonzero while modeNum names an existing mode; callers count up from 0 until it
        /// returns zero.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int EnumDisplaySettings(string deviceName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// The native result is read straight into the DISP_CHANGE enum, which the callers compare
        /// against Successful, Restart, Failed, BadParam and BadMode.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern DISP_CHANGE ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, uint dwflags, IntPtr lParam);
    }

    public class ScreenResolution
    {
        #region Variables
        /// <summary>
        /// Store the last error occured while changing screen resolution.
        /// </summary>
        public DISP_CHANGE Last_Error
        {
            set;
            get;
        }

        /// <summary>
        /// When true, failures and restart notices show message boxes. Both constructors set it to
        /// false, so no dialogs appear unless a caller sets it afterwards.
        /// </summary>
        public bool IsDebugging
        {
            set;
            get;
        }

        /// <summary>
        /// Width, Height, DisplayDevice and DisplayIndex record the last request made to the
        /// screen-based ChangeDisplayMode. The adapter that is actually changed is chosen by
        /// DisplayIndex, not by DisplayDevice.
        /// </summary>
        public int Width
        {
            set;
            get;
        }

        public int Height
        {
            set;
            get;
        }

        public Screen DisplayDevice
        {
            set;
            get;
        }

        public int DisplayIndex { set; get; }
        #endregion Variables
        #region Functions

        #region Public Functions
        /// <summary>
        /// Tries adapter indexes from 0 upward until EnumDisplayDevices fails. Entries are added in
        /// index order, so a position in this list is the devNum the other methods take.
        /// </summary>
        public List<DISPLAY_DEVICE> DisplayDeviceList
        {
            get
            {
                List<DISPLAY_DEVICE> deviceList = new List<DISPLAY_DEVICE>();
                DISPLAY_DEVICE d = new DISPLAY_DEVICE();
                // cb must hold the struct size before the call, because EnumDisplayDevices reads
                // it to know how much it may fill.
                d.cb = Marshal.SizeOf(d);
                int devNum = 0;
                bool bRetVal;
                do
                {
                    bRetVal = User_32.EnumDisplayDevices(null, (uint)devNum, ref d, 0);
                    if (bRetVal)
                        deviceList.Add(d);
                    devNum++;
                } while (bRetVal);
                return deviceList;
            }
        }
        /// <summary>
        /// Returns at most one entry: the mode currently in use on device_name. The list is empty
        /// if that query returns zero or throws, and any exception is only printed to the console.
        /// </summary>
        public List<DEVMODE> DisplaySettingsList(string device_name)
        {
            List<DEVMODE> resolutionsList = new List<DEVMODE>();
            try
            {
                DEVMODE current_display_mode = new DEVMODE();
                current_display_mode.dmDeviceName = new string(new char[32]);
                current_display_mode.dmFormName = new string(new char[32]);
                // The name fields get 32-character strings and dmSize gets the struct size, so
                // EnumDisplaySettings sees a correctly sized DEVMODE.
                current_display_mode.dmSize = (short)Marshal.SizeOf(current_display_mode);
                if (User_32.EnumDisplaySettings(device_name, User_32.ENUM_CURRENT_SETTINGS, ref current_display_mode) != 0) 
                {
                    Console.WriteLine(string.Format("Display Info{0}, device_name:{1}, disp_freq:{2}, disp_orientation:{3}, dis_pos:{4}, disp_size:{5}", "\r\n", current_display_mode.dmDeviceName, current_display_mode.dmDisplayFrequency, current_display_mode.dmDisplayOrientation, current_display_mode.dmPosition, current_display_mode.dmSize));
                    resolutionsList.Add(current_display_mode);
                    current_display_mode = new DEVMODE();
                    current_display_mode.dmDeviceName = new string(new char[32]);
                    current_display_mode.dmFormName = new string(new char[32]);
                    current_display_mode.dmSize = (short)Marshal.SizeOf(current_display_mode);
                }
            }
            catch (Exception EX)
            {
                Console.WriteLine(string.Format("{0}", EX.ToString()));
            }
            return resolutionsList;
        }

        /// <summary>
        /// Reads modes 0, 1, 2 and so on until EnumDisplaySettings returns zero, turning each one
        /// into text. A mode's position in the returned list equals its mode number.
        /// </summary>
        public List<string> DisplayModes(int devNum) {
			List<string> ModesList = new List<string>();
			string strDevName = GetDeviceName(devNum);
			DEVMODE dm = new DEVMODE();
			int modeNum = 0;
			int iRetVal;
			do {
				iRetVal = User_32.EnumDisplaySettings(strDevName, modeNum, ref dm);
				if (iRetVal != 0) {
					string strDevMode = DevmodeToString(dm);
					ModesList.Add(strDevMode);
				}
				modeNum++;
			} while (iRetVal != 0);
			return ModesList;
		}

		/// <summary>
		/// The EnumDisplaySettings result is not checked, so callers receive the struct as the call
		/// left it; the index-based ChangeDisplayMode screens it for zero width, height or depth.
		/// </summary>
		public DEVMODE GetDeviceMode(int devNum, int modeNum) {
			DEVMODE dm = new DEVMODE();
			string strDevName = GetDeviceName(devNum);
			User_32.EnumDisplaySettings(strDevName, modeNum, ref dm);
			return dm;
		}

		private string DevmodeToString(DEVMODE devMode) {
			// For example, a 1920 by 1080, 32-bit, 60 Hz mode becomes "1920 x 1080, 32 bits, 60
			// Hz". IsModeSupported matches its patterns against text in exactly this format.
			return (devMode.dmPelsWidth.ToString() + " x "
				   + devMode.dmPelsHeight.ToString() + ", "
				   + devMode.dmBitsPerPel.ToString() + " bits, "
				   + devMode.dmDisplayFrequency.ToString() + " Hz");
		}

		public string GetDeviceName(int devNum) {
			DISPLAY_DEVICE d = new DISPLAY_DEVICE();
            d.cb = Marshal.SizeOf(d);
			bool bRetVal = User_32.EnumDisplayDevices(null, (uint)devNum, ref d, 0);
			// The marker "#error#" is returned instead of a name when EnumDisplayDevices fails for
			// devNum, such as an index past the last adapter.
			if (!bRetVal)return "#error#";
			return d.DeviceName.Trim();
		}

		public bool IsMainDevice(int devNum) {
			DISPLAY_DEVICE d = new DISPLAY_DEVICE();
            d.cb = Marshal.SizeOf(d);
			bool bRetVal = User_32.EnumDisplayDevices(null, (uint)devNum, ref d, 0);
			// True only when the adapter exists and its state flags include PrimaryDevice.
			if (bRetVal) return (d.StateFlags & DisplayDeviceStateFlags.PrimaryDevice) != 0;
			return false;

		}

        /// <summary>
        /// Returns the mode number of the first mode whose text contains every pattern, or -1 if
        /// none does. For example, the patterns "1920 x 1080" and "60 Hz" match "1920 x 1080, 32
        /// bits, 60 Hz" at that mode's position. With an empty pattern list the first mode matches,
        /// giving 0 if the device has any modes and -1 if it has none.
        /// </summary>
        public int IsModeSupported(int devNum, List<string> search_patterns) {
			List<string> ModesList = DisplayModes(devNum);
            bool contains = false;
            int modeNum;
            for(modeNum = 0; modeNum < ModesList.Count; modeNum++)
            {
                // Each mode starts as a match and is ruled out by any missing pattern. After the
                // loop, contains is false only when no mode matched.
                contains = true;
                for (int i = 0; i < search_patterns.Count; i++)
                {
                    contains &= ModesList[modeNum].Contains(search_patterns[i]);
                }
                if (contains)
                    break;
            }
			// After a break, modeNum is the matching index; without one, contains is false and the
			// result is -1.
			if (!contains)return -1;
			return modeNum;
		}
        #endregion Public Functions

        #region Constructor
        public ScreenResolution()
        {
            // Debugging is false by default.
            IsDebugging = false;
        }
        /// <summary>
        /// IsDebugging is set before the change, so the attempt made during construction never
        /// shows dialogs.
        /// </summary>
        public ScreenResolution(Screen screen, int width, int height, int device_index_number)
        {
            // Debugging is false by default.
            IsDebugging = false;
            
            // Change the screen resolution with these parameters.
            this.ChangeDisplayMode(screen, width, height, device_index_number);
        }
        #endregion Constructor

        #region Modify Resolution

        #region Functions
        /// <summary>
        /// Changes the screen resolution using the resolution configuration of the monitor.
        /// </summary>
        /// <param name="width">Screen display width.</param>
        /// <param name="height">Screen display height.</param>
        public void ChangeDisplayMode(Screen screen, int width, int height, int device_index_number)
        {
            // A null screen falls back to the primary screen; the Screen is only stored and plays
            // no part in choosing the adapter.
            if (screen == null) screen = Screen.PrimaryScreen;
            DisplayDevice = screen;
            Width = width;
            Height = height;
            DisplayIndex = device_index_number;
            DISPLAY_DEVICE device = GetDisplayDevice(device_index_number);

            DEVMODE current_display_mode = new DEVMODE();
            current_display_mode.dmDeviceName = new string(new char[32]);
            current_display_mode.dmFormName = new string(new char[32]);
            current_display_mode.dmSize = (short)Marshal.SizeOf(current_display_mode);
            // Starts from the mode currently in use, read with a null device name, and overrides
            // only its width and height.
            if (User_32.EnumDisplaySettings(null, User_32.ENUM_CURRENT_SETTINGS, ref current_display_mode) != 0)
            {
                // Set Changes
                current_display_mode.dmPelsWidth = Width;
                current_display_mode.dmPelsHeight = Height;

                // dmFields tells the system which members to apply, so bit depth and refresh rate
                // are left out of the request.
                current_display_mode.dmFields = DM.PelsWidth | DM.PelsHeight;

                DISP_CHANGE result;

                // First Test The Chnages.
                result = User_32.ChangeDisplaySettingsEx(device.DeviceName, ref current_display_mode, IntPtr.Zero, User_32.CDS_TEST, IntPtr.Zero);
                // Records the test result. Failed, BadParam and BadMode stop here without touching
                // the display; any other result goes on to the real change.
                Last_Error = result;
                if (result == DISP_CHANGE.Failed)
                {
                    if (IsDebugging){
                        MessageBox.Show("Unable to process your request: Change Failed");
                        MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }
                else if (result == DISP_CHANGE.BadParam)
                {
                    if (IsDebugging){
                        MessageBox.Show("Unable to process your request: Bad Parameter");
                        MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }
                else if (result == DISP_CHANGE.BadMode)
                {
                    if (IsDebugging){
                        MessageBox.Show("Unable to process your request: Bad Mode");
                        MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return;
                }

                // If Test is success then apply changes.
                result = User_32.ChangeDisplaySettingsEx(device.DeviceName, ref current_display_mode, IntPtr.Zero, User_32.CDS_UPDATEREGISTRY, IntPtr.Zero);
                // Overwrites the test result with the outcome of the real change; Restart means
                // the setting was stored but takes effect only after a reboot.
                Last_Error = result;
                switch (result)
                {
                    case DISP_CHANGE.Successful: break;
                    case DISP_CHANGE.Restart:
                        if (IsDebugging){
                            MessageBox.Show("Description: You Need To Reboot For The Change To Happen.\n If You Feel Any Problem After Rebooting Your Machine\nThen Try To Change Resolution In Safe Mode.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }break;
                    default:
                        if (IsDebugging){
                            MessageBox.Show("Description: Failed To Change The Resolution.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }break;
                }
            }
        }
        /// <summary>
        /// Walks adapters from index 0, printing each one to the console, and stops at
        /// device_index_number. If that index is never reached, the loop ends on the first failed
        /// call and the struct is returned as that call left it; exceptions are printed and the
        /// struct is returned as it stands.
        /// </summary>
        static DISPLAY_DEVICE GetDisplayDevice(int device_index_number)
        {
            DISPLAY_DEVICE device = new DISPLAY_DEVICE();
            device.cb = Marshal.SizeOf(device);
            try
            {
                for (uint device_index = 0; User_32.EnumDisplayDevices(null, device_index, ref device, 0); device_index++)
                {
                    Console.WriteLine(string.Format("{0}, {1}, {2}, {3}, {4}, {5}", device_index, device.DeviceName, device.DeviceString, device.StateFlags, device.DeviceID, device.DeviceKey));
                    // cb is set again on every pass, so the next EnumDisplayDevices call still
                    // sees the struct size.
                    device.cb = Marshal.SizeOf(device);
                    if (device_index_number == device_index) break;
                }
            }catch (Exception EX)
            {
                Console.WriteLine(string.Format("{0}", EX.ToString()));
            }
            return device;
        }
        /// <summary>
        /// Applies one entry of the mode list: display_mode_index_number is a position returned by
        /// DisplayModes or IsModeSupported for the same devNum.
        /// </summary>
        public void ChangeDisplayMode(int devNum, int display_mode_index_number) {
            DISPLAY_DEVICE device = GetDisplayDevice(devNum);
            DEVMODE current_display_mode = GetDeviceMode(devNum, display_mode_index_number);
            // A zero depth, width or height means no usable mode was read, so the method returns
            // without changing anything and without updating Last_Error.
            if ((current_display_mode.dmBitsPerPel == 0) |
                (current_display_mode.dmPelsWidth == 0) |
                (current_display_mode.dmPelsHeight == 0)) return;
            current_display_mode.dmDeviceName = new string(new char[32]);
            current_display_mode.dmFormName = new string(new char[32]);
            // The name fields and size are reset on the mode copied from the lookup, so the struct
            // passed to ChangeDisplaySettingsEx is correctly sized.
            current_display_mode.dmSize = (short)Marshal.SizeOf(current_display_mode);
            
            // Only width and height are flagged, so the chosen mode's bits per pixel and frequency
            // are not sent as part of the change.
            current_display_mode.dmFields = DM.PelsWidth | DM.PelsHeight;
            
            DISP_CHANGE result;
            
            // First Test The Chnages.
            result = User_32.ChangeDisplaySettingsEx(device.DeviceName, ref current_display_mode, IntPtr.Zero, User_32.CDS_TEST, IntPtr.Zero);
            // Same test-then-apply sequence as the screen-based overload: the CDS_TEST outcome
            // decides whether the registry-updating call is made.
            Last_Error = result;
            if (result == DISP_CHANGE.Failed) {
                if (IsDebugging){
                    MessageBox.Show("Unable to process your request: Change Failed");
                    MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            else if (result == DISP_CHANGE.BadParam)
            {
                if (IsDebugging){
                    MessageBox.Show("Unable to process your request: Bad Parameter");
                    MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            else if (result == DISP_CHANGE.BadMode)
            {
                if (IsDebugging)
                {
                    MessageBox.Show("Unable to process your request: Bad Mode");
                    MessageBox.Show("Description: Unable To Process Your Request. Sorry For This Inconvenience.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                return;
            }
            
            // If Test is success then apply changes.
            result = User_32.ChangeDisplaySettingsEx(device.DeviceName, ref current_display_mode, IntPtr.Zero, User_32.CDS_UPDATEREGISTRY, IntPtr.Zero);
            // Last_Error now holds the result of the applied change rather than the test.
            Last_Error = result;
            switch (result)
            {
                case DISP_CHANGE.Successful: break;
                case DISP_CHANGE.Restart:
                    if (this.IsDebugging)
                    {
                        MessageBox.Show("Description: You Need To Reboot For The Change To Happen.\n If You Feel Any Problem After Rebooting Your Machine\nThen Try To Change Resolution In Safe Mode.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }break;
                default:
                    if (this.IsDebugging)
                    {
                        MessageBox.Show("Description: Failed To Change The Resolution.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }break;
            }
        }
        #endregion Functions

        #endregion Modify Resolution

        #endregion Functions
    }
}
