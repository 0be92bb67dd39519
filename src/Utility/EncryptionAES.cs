/*
 * Encrypts and decrypts bytes or strings with Rijndael at its default 128-bit block, CBC mode and
 * PKCS7 padding. The password overloads derive a 32-byte key and a 16-byte IV from one
 * PasswordDeriveBytes over the password and a fixed salt, then call the key and IV versions; the
 * string forms encode text as UTF-16 and carry ciphertext as Base64.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace BelriMex.Utility
{
    #region Crypto
    public static class EncryptionAES
    {
        // Encrypt a byte array into a byte array using the given key and initial vector.
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();

            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block into ms, so ToArray must come
            // after it.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        public static String Encrypt(String clearText, string Password)
        {
            byte[] clearData = Encoding.Unicode.GetBytes(clearText);
            byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            // The key is read before the IV from the same derivation stream; every Decrypt
            // overload reads them in the same order, which both sides need to match.
            byte[] encryptedData = Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
            return Convert.ToBase64String(encryptedData);
        }

        public static byte[] Encrypt(byte[] clearData, String Password)
        {
            byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            byte[] encryptedData = Encrypt(clearData, pdb.GetBytes(32), pdb.GetBytes(16));
            return encryptedData;
        }

        //
        // decrypt a byte array (cipherData) using the given key and initial vector.
        //  Returns decrypted byte array
        //
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
                MemoryStream ms = new MemoryStream();
                Rijndael alg = Rijndael.Create();

                alg.Key = Key;
                alg.IV = IV;
                CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
                cs.Write(cipherData, 0, cipherData.Length);
                // Closing finishes decryption and removes the padding; a wrong key or damaged data
                // typically throws a CryptographicException here.
                cs.Close();
                byte[] decryptedData = ms.ToArray();

                return decryptedData;
        }

        public static String Decrypt(String cipherText, string Password)
        {
            // The input must be valid Base64, or FromBase64String throws.
            byte[] cipherData = Convert.FromBase64String(cipherText);
            byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            byte[] decryptedData = Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
            // Decoded bytes are read as UTF-16, matching the string Encrypt.
            return Encoding.Unicode.GetString(decryptedData);
        }

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            byte[] Salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password, Salt);
            byte[] decryptedData = Decrypt(cipherData, pdb.GetBytes(32), pdb.GetBytes(16));
            return decryptedData;
        }
    }

    #endregion
}
