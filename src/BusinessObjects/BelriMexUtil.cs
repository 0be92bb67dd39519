/*
 * Decides whether a string is a GUID in the hyphenated form Guid.ToString() produces, comparing
 * without regard to case.
 */
using System;
using System.Xml.Serialization;
using BelriMex.Utility;


namespace BelriMex.BusinessObjects
{
    internal static class BelriMexUtil
    {
        public static bool GuidISOK(string guidToTest)
        {
            bool bRet = true;
            try
            {
                // A null string throws here and the catch returns false. Braced or unhyphenated
                // GUIDs parse but fail the round-trip comparison, so they also return false.
                if ( guidToTest.Length > 0)
                {
                    System.Guid g = new System.Guid(guidToTest);
                    string xmlFriendlyHVRGuid = g.ToString();
                    if (xmlFriendlyHVRGuid.ToUpper() != guidToTest.ToUpper())
                    {
                        bRet = false;
                    }
                }
                else
                {
                    bRet = false;
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }
    }
}
