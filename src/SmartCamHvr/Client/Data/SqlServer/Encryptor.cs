/*
 * Passes text through HVREncrypt's EncryptIt and DecryptIt with one private static key.
 * UserTableAdapter uses it to encrypt passwords before they reach SQL and to decrypt them when
 * reading users back.
 */
using BelriMex.Utility;

namespace BelriMex.SmartCamHvr.Client.Data.SqlServer
{
    internal static class Encryptor
    {
        private static string ENCRYPTION_KEY = "ENCRYPTION_KEY_PLACEHOLDER";
        
        /// <summary>
        /// Implements the actual Encryption
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public static string EncryptIt(string Text)
        {
            return HVREncrypt.EncryptIt(Text, ENCRYPTION_KEY);
        }

        public static string DecryptIt(string Text)
        {
            return HVREncrypt.DecryptIt(Text, ENCRYPTION_KEY);
        }
    }
}
