/*
 * Holds summary and detailed facts about one hard drive. DetailHDInfo gathers the raw values plus
 * any error and attribute lines, and can format them as text. HDInfo is built from a DetailHDInfo
 * and keeps trimmed copies of the identifying fields. Both classes store a failure date and report
 * a failure as predicted only while that date is later than the current clock, so the answer can
 * change from one read to the next.
 */
using System;
using System.Collections.Generic;
using System.Management;
using BelriMex.Utility;

namespace BelriMex.Utility
{
    public class HDInfo
    {
        /// <summary>
        /// DateTime.MinValue means no failure date; it is never later than now, so FailurePredicted
        /// reads false.
        /// </summary>
        private DateTime _earliestFailure = DateTime.MinValue;

        public HDInfo()
        {
            InitVals();
        }

        public HDInfo(DetailHDInfo hdDet)
        {
            // An empty GeneralError means the detail read succeeded; any other text leaves this
            // object with the empty defaults from InitVals.
            if (hdDet.GeneralError == "")
            {
                DriveLetter = hdDet.DriveLetter;
                SerialNumber = hdDet.SerialNumber.Trim();
                Model = hdDet.Model.Trim();
                CapacityMB = hdDet.CapacityMB;
                FirmwareRev = hdDet.FirmwareRev.Trim();
                double tempFah = 0;
                // TempFahrenheit yields a number string or an error message, so Temperature is
                // assigned only when the conversion succeeded.
                if (double.TryParse(hdDet.TempFahrenheit, out tempFah))
                {
                    Temperature = tempFah.ToString();
                }

                // The date is copied only if it is still in the future at construction time; a
                // past date leaves the MinValue default.
                if (hdDet.FailurePredicted)
                {
                    _earliestFailure = hdDet.EarliestFailure;
                }
            }
            else
            {
                InitVals();
            }
        }

        public List<char> DriveLetter;
        public string SerialNumber;
        public string Model;
        public string FirmwareRev;
        public int CapacityMB;
        public string Temperature;

        public bool FailurePredicted
        {
            get
            {
                if (_earliestFailure > DateTime.Now)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime EarliestFailure
        {
            get
            {
                return _earliestFailure;
            }
        }

        /// <summary>
        /// Joins letters with a colon each, separated by ", ": for example, ['C','D'] gives "C:,
        /// D:", and an empty list gives "".
        /// </summary>
        public string DriveLetterString
        {
            get
            {
                string retVal = "";

                foreach (char ch in DriveLetter)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }
                    retVal += ch.ToString() + ":";
                }

                return retVal;
            }
        }

        /// <summary>
        /// Compares one letter at a time, ignoring case: "c" matches 'C', but "C:" never matches
        /// because it has two characters.
        /// </summary>
        public bool HasDriveLetter(string DriveLetterToCheck)
        {
            foreach (char ch in DriveLetter)
            {
                if (ch.ToString().ToUpper() == DriveLetterToCheck.ToUpper())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the trimmed identity strings, capacity, failure state, failure date and drive
        /// letters. Temperature is not compared, so readings that differ only in temperature are
        /// equal. FailurePredicted depends on the clock, so the same pair can compare differently
        /// over time.
        /// </summary>
        public bool IsEqual(HDInfo checkMe)
        {
            if (checkMe.SerialNumber.Trim() != SerialNumber.Trim())
            {
                return false;
            }

            if (checkMe.Model.Trim() != Model.Trim())
            {
                return false;
            }

            if (checkMe.FirmwareRev.Trim() != FirmwareRev.Trim())
            {
                return false;
            }

            if (checkMe.CapacityMB != CapacityMB)
            {
                return false;
            }

            if (checkMe.FailurePredicted != FailurePredicted)
            {
                return false;
            }


            if (checkMe.EarliestFailure != EarliestFailure)
            {
                return false;
            }

            if (!CharListEqual(checkMe.DriveLetter, DriveLetter))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Requires equal counts and checks that each letter appears in the other list both ways.
        /// Order is ignored, and duplicates are only counted through the length check:
        /// ['C','C','D'] and ['C','D','D'] compare equal.
        /// </summary>
        private bool CharListEqual(List<char> check1, List<char> check2)
        {
            if (check1.Count != check2.Count)
            {
                return false;
            }

            foreach (char ch in check1)
            {
                if (!check2.Contains(ch))
                {
                    return false;
                }
            }

            foreach (char ch in check2)
            {
                if (!check1.Contains(ch))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gives every field a non-null empty value, so Trim and foreach calls on these fields do
        /// not meet null.
        /// </summary>
        private void InitVals()
        {
            DriveLetter = new List<char>();
            SerialNumber = "";
            Model = "";
            FirmwareRev = "";
            CapacityMB = 0;
            Temperature = "";
        }
    }

    public class DetailHDInfo
    {
        private DateTime _earliestFailure = DateTime.MinValue;

        public List<char> DriveLetter;
        public string SerialNumber;
        public string Model;
        public char DriveLetterSingle;
        public string FirmwareRev;
        public int CapacityMB;
        public string Tempature;
        public string GeneralError;
        public List<string> AttributeList;

        public DetailHDInfo()
        {
            DriveLetter = new List<char>();
            SerialNumber = "";
            Model = "";
            DriveLetterSingle = '\0';
            CapacityMB = 0;
            FirmwareRev = "";
            Tempature = "";
            GeneralError = "";
            AttributeList = new List<string>();
        }

        /// <summary>
        /// When GeneralError is set, only the error is returned. Otherwise the result has one
        /// "\r\n"-separated line per field, then one line per drive letter and one line per
        /// attribute string.
        /// </summary>
        public string GetAllInfo()
        {
            string retVal = "";

            if (GeneralError != "")
            {
                return "General Error: " + GeneralError;
            }

            retVal += "Model: " + Model;
            retVal += "\r\nSerial Num: " + SerialNumber;
            retVal += "\r\nFirmware: " + FirmwareRev;
            retVal += "\r\nCapacityMB: " + CapacityMB.ToString();
            retVal += "\r\nTemp: " + Tempature;
            retVal += "\r\nTempFahrenheit: " + TempFahrenheit;

            retVal += "\r\nDrive Letter Single: " + DriveLetterSingle.ToString();

            foreach (char val in DriveLetter)
            {
                retVal += "\r\nDrive: " + val.ToString();
            }

            foreach(string val in AttributeList)
            {
                retVal += "\r\n" + val;
            }

            return retVal;
        }
        /// <summary>
        /// Uses the same clock comparison as HDInfo.FailurePredicted.
        /// </summary>
        public bool FailurePredicted
        {
            get
            {
                if (_earliestFailure > DateTime.Now)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public DateTime EarliestFailure
        {
            get
            {
                return _earliestFailure;
            }
            set
            {
                _earliestFailure = value;
            }
        }

        /// <summary>
        /// Treats Tempature as Celsius and converts it with F = C*9/5 + 32: "40" gives 104. A
        /// string that does not parse, including the empty default, gives the error text instead.
        /// </summary>
        public string TempFahrenheit
        {
            get
            {
                string retVal = "ERROR Converting to Double";
                double doubleVal = 0;

                if (Double.TryParse(Tempature, out doubleVal))
                {
                    retVal = (((doubleVal*9)/5) + 32).ToString();
                }

                return retVal;

            }
        }
    }
}
