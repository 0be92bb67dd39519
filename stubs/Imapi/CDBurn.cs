// Stand-in for the shell's ICDBurn COM interop (IMAPI_CDBurner) that
// src/Utility/Imapi/CDBurner.cs uses. No package registry serves it, and the shell's CD burning
// object needs Windows and a disc drive, neither of which exists here. This stand-in reports no
// recordable drive; the members that need one throw COMException.
using System.Runtime.InteropServices;

namespace IMAPI_CDBurner
{
    public interface ICDBurn
    {
        void GetRecorderDriveLetter(string drive, uint length);
        void Burn(uint hwnd);
        void HasRecordableDrive(ref int hasRecorder);
    }

    public class CDBurnClass : ICDBurn
    {
        private const int E_FAIL = unchecked((int)0x80004005);

        public void GetRecorderDriveLetter(string drive, uint length)
        {
            throw NoRecorder();
        }

        public void Burn(uint hwnd)
        {
            throw NoRecorder();
        }

        /// <summary>
        /// Always reports no recorder.
        /// </summary>
        public void HasRecordableDrive(ref int hasRecorder)
        {
            hasRecorder = 0;
        }

        private static COMException NoRecorder()
        {
            return new COMException("There is no recordable drive: the Windows shell CD burning object is not available here", E_FAIL);
        }
    }
}
