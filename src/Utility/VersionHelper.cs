using System;

namespace BelriMex.Utility
{
    /// <summary>
    /// Helper class to convert version numbers to comparable numeric equilivents.
    /// </summary>
    public static class VersionHelper
    {
        /// <summary>
        /// Converts a numeric version number (e.g. "3.1.01") into a comparable number (3101)
        /// Remove any characters that aren't numbers and convert to a comparable number from that
        /// Note that it will compare after it encounters the first period ('.')
        /// </summary>
        /// <param name="VersionNum">Version number comparision</param>
        /// <returns>Numeric equilivent of the version number</returns>
        public static long ConvertVersionToLong(string VersionNum)
        {
            return (ConvertVersionToLong(VersionNum, 0));
        }

        /// <summary>
        /// Joins every digit into one number. numToCheck above 0 stops at that separator. Example:
        /// "3.1.01" gives 3101 with 0, and 31 with 2.
        /// </summary>
        public static long ConvertVersionToLong(string VersionNum, int numToCheck)
        {
            // A null VersionNum throws on Trim.
            if ( VersionNum.Trim() == "") return 0;
            string checkchars = "0123456789";
            string runningversion = "";
            int periodOccurrence = 0;

            for (int a = 0; a < VersionNum.Length; a++)
            {
                if (checkchars.Contains(VersionNum.Substring(a, 1)))
                {
                    runningversion = runningversion + VersionNum.Substring(a, 1);
                }
                else if (numToCheck > 0)
                {
                    periodOccurrence++;
                    if (periodOccurrence == numToCheck)
                        break;
                }

            }//for (int a = 0; a < VersionNum.Length; a++)
            long rtn = 0;

            // No digits, or more digits than a long can hold, gives 0.
            if (runningversion != "" &&
                long.TryParse(runningversion, out rtn) == false) rtn = 0;

            return rtn;
        }

        /// <summary>
        /// Converts a numeric version number (e.g. "3.1.01") into the individual numbers.
        /// Pass section=0 for the first section. 
        /// </summary>
        /// <param name="VersionNum">Version number comparision</param>
        /// <returns>Numeric of the section being checked.</returns>
        public static int GetVersionSection(string VersionNum, int SectionToGet)
        {
            // Sections are numbered from 1, and SectionToGet 0 returns 0. Example: "3.1.01"
            // section 3 gives 1, because the leading zero is dropped.
            if (VersionNum.Trim() == "") return 0;
            string checkchars = "0123456789";
            string runningversion = "";

            int sectionLocator = 1;
            for (int a = 0; a < VersionNum.Length; a++)
            {
                // if this is the section we are looking for, store the number
                if (sectionLocator == SectionToGet)
                {
                    // if its a number, keep storing it, if not, jump up a section and continue
                    if (checkchars.Contains(VersionNum.Substring(a, 1)))
                    {
                        runningversion = runningversion + VersionNum.Substring(a, 1);
                    }
                    else
                        sectionLocator++;
                }
                else
                    if (!checkchars.Contains(VersionNum.Substring(a, 1)))
                    {
                        // Any non-digit starts a new section, so "1..2" has an empty middle
                        // section that reads as 0.
                        sectionLocator++;
                    }
                // if this is the last section (i.e. no more numbers), break
                if (sectionLocator > SectionToGet)
                    break;

            }//for (int a = 0; a < VersionNum.Length; a++)
            int rtn = 0;

            if (runningversion != "" &&
                int.TryParse(runningversion, out rtn) == false) rtn = 0;

            return rtn;
        }
        
        /// <summary>
        /// Non-digit count plus one. Example: "3.1.01" gives 3.
        /// </summary>
        public static int NumberOfSections(string VersionNum)
        {
            if (VersionNum.Trim() == "") return 0;
            string checkchars = "0123456789";
            int sectionsSeen = 1;
            // if its a number, skip it, if not, jump up a section 
            for (int a = 0; a < VersionNum.Length; a++)
                    if (!checkchars.Contains(VersionNum.Substring(a, 1)))
                        sectionsSeen++;
            return sectionsSeen;
        }

        /// <summary>
        /// Checks version number as strings. The current version (first argument) is compared to the second argument.
        /// </summary>
        /// <param name="CurrentVersion">Current Version</param>
        /// <param name="AtLeastVersion">Second Version</param>
        /// <returns>bool whether new version is at least the minimum required</returns>
        public static bool VersionCheck(string CurrentVersion, string AtLeastVersion)
        {
            return VersionCheck(CurrentVersion, AtLeastVersion, 0);
        }//bool VersionCheck(string CurrentVersion, string AtLeastVersion)



        public static bool VersionCheck(string CurrentVersion, string AtLeastVersion, int numToCheck)
        {
            // Compared section by section, so "1.10" is above "1.9"; numToCheck above 0 limits
            // the sections compared.
            int maxSections = Math.Max(NumberOfSections(CurrentVersion), NumberOfSections(AtLeastVersion));
            // Sections missing from one string read as 0, so "1.0" equals "1". Equal versions
            // return true.
            if (numToCheck > 0 && numToCheck < maxSections)
                maxSections = numToCheck;
            for (int section = 1; section <= maxSections; section++)
            {
                int tmpCurrent = GetVersionSection(CurrentVersion, section);
                int tmpMin = GetVersionSection(AtLeastVersion, section);
                if (tmpCurrent != tmpMin)
                    return tmpCurrent > tmpMin;
            }
            return true;
        }//bool VersionCheck(string CurrentVersion, string AtLeastVersion, int numToCheck)

        /// <summary>
        /// Same section-by-section comparison as VersionCheck, but returns false when either string
        /// is empty or whitespace.
        /// </summary>
        public static bool VersionCheckBySection(string CurrentVersion, string AtLeastVersion)
        {
            int sectionCurrent = NumberOfSections(CurrentVersion);
            int sectionsAtLeast = NumberOfSections(AtLeastVersion);

            int arraycounter = 1;
            int maxArray = sectionCurrent;
            if (sectionsAtLeast > maxArray)
                maxArray = sectionsAtLeast;

            int tmpCurrent = 0;
            int tmpMin = 0;

            if(sectionCurrent > 0 && sectionsAtLeast >0)
            for(;arraycounter <= maxArray; arraycounter++)
            {
                tmpCurrent = 0;
                if(arraycounter <= sectionCurrent)
                tmpCurrent = VersionHelper.GetVersionSection(CurrentVersion,arraycounter);

                 tmpMin = 0;
                 if(arraycounter <= sectionsAtLeast)
                tmpMin = VersionHelper.GetVersionSection(AtLeastVersion,arraycounter);

                 if(tmpCurrent > tmpMin)
                     return true;
                    else if(tmpMin > tmpCurrent)
                        return false;
            }
            else return false;

            return true;
        }

    }//public static class VersionHelper
}
