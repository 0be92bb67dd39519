using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using IMAPI_CDBurner;

namespace BelriMex.Utility.Imapi
{
    public class CDBurner
    {
        private const int CSIDL_CDBURN_AREA = 59;

        private ICDBurn objBurner;  // IMAPI COM object
        private bool bfHasRecorder; // TRUE if the system has a CD/DVD recorder
        private string sfRecorderDrive; // If there is a recorder, the drive
        private StringBuilder sbfBurnArea;

        [DllImport("shell32.dll")]
        public static extern int SHGetFolderPath(
          IntPtr hwndOwner,
          int nFolder,
          IntPtr hToken,
          uint dwFlags,
          StringBuilder pszPath
        );

        public bool HasRecorder
        {
            get { return bfHasRecorder; }
        }
        public string sRecorderDrive
        {
            get { return sfRecorderDrive; }
        }
        public string sBurnFolder
        {
            get { return sbfBurnArea.ToString(); }
        }

        public CDBurner()
        {
            sfRecorderDrive = "";
            sbfBurnArea = new StringBuilder(1024);
            objBurner = new CDBurnClass();
            int fuRecorders = 0;
            objBurner.HasRecordableDrive(ref fuRecorders);
            bfHasRecorder = (fuRecorders > 0);
            if (bfHasRecorder)
            {
                string sDrives = "???";     // Should never happen, but just in case..
                try
                {
                    objBurner.GetRecorderDriveLetter(sDrives, 4); // Get the recorder drives
                    sfRecorderDrive = sDrives;
                    SHGetFolderPath(IntPtr.Zero, CSIDL_CDBURN_AREA, IntPtr.Zero, /* SHGFP_TYPE_CURRENT */ 0, sbfBurnArea);
                }
                catch (Exception)
                    {
                    // Got to here? Strange: we do have something claiming to be a recorder,
                    // but could not list the drive(s). We destroy the recorder object
                    // for good measure.
                    //
                    // On debug builds, the following line will halt with a message that
                    // IMAPI was not enabled. This is bogus: if IMAPI was disabled, we would
                    // not know about the recorder, as disabling IMAPI would typically also
                    // delete the driver registrations. However, the code will work OK if
                    // the user continues normally; using any of the IMAPI sample code
                    // also results in this error message first, even if the driver
                    // registrations are intact.
                    objBurner = null;
                }
            }
            else
            {
                objBurner = null;  // There is none, so destroy the recorder
            }

        }

        /// <summary>
        /// Launches the image burn from the c:\windows\burn folder in Vista and Win7.
        /// </summary>
        /// <param name="h"></param>
        public void Burn(IntPtr h)
        {
            if (objBurner != null)
            {
                objBurner.Burn((uint)h);
            }
        }

        /// <summary>
        /// Cleans out all files and folders in the CD/DVD burn area.
        /// </summary>
        public void CleanImage()
        {
            string[] fileList = Directory.GetFileSystemEntries(this.sBurnFolder);
            try
            {
                foreach (string s in fileList)
                {
                    if (Directory.Exists(s))
                    {
                        Directory.Delete(s, true);
                    }
                    else
                    {
                        File.Delete(s);
                    }
                }
            }
            catch (IOException ex)
            { }
        }

    }
}
