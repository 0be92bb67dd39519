using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BelriMex.Utility
{
    /// <summary>
    /// Encrypts a string to Base64 with RC2 and decrypts it back. Both directions return the input
    /// unchanged when the key does not match or when any step throws.
    /// </summary>
    public static class HVREncrypt
    {
        /// <summary>
        /// Both public methods compare the supplied key with this value by exact, case-sensitive
        /// string equality before doing anything else.
        /// </summary>
        private static string ENCRYPTION_KEY = "KEY_HERE"; // Key for 64-Bit RC2 algorithm must be maximum 8 characters 
        
        /// <summary>
        /// Setup key and IV 
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="sKey"></param>
        private static void setKeyAndIV(RC2CryptoServiceProvider obj, string sKey)
        {
            // Copy key to key buffer 
            obj.Key = System.Text.ASCIIEncoding.ASCII.GetBytes(sKey);

            // Set IV to be same as Key 
            obj.IV = obj.Key;
        }

        /// <summary>
        ///  Encrypts a string using the supplied key. Encoding is done using RC2 encryption.
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="specialKey"></param>
        /// <returns></returns>
        public static string EncryptIt(string Text, string specialKey)
        {   
            try            
            {            
                // Check if the specail key is correct
                if(ENCRYPTION_KEY != specialKey)
                    return Text;

                RC2CryptoServiceProvider key = new RC2CryptoServiceProvider();
                // Only reached when specialKey equals ENCRYPTION_KEY, so the key bytes are always
                // those of this class's own key.
                setKeyAndIV(key, specialKey);

                // ASCII turns characters above 127 into '?', so such text does not come back
                // unchanged from DecryptIt.
                byte[] plainText = Encoding.ASCII.GetBytes(Text);

                MemoryStream msEncrypt = new MemoryStream();
                CryptoStream csEncrypt = new CryptoStream((Stream)msEncrypt, key.CreateEncryptor(key.Key, key.IV), CryptoStreamMode.Write);
                csEncrypt.Write(plainText, 0, plainText.Length);
                // FlushFinalBlock writes the padded last block. Without it ToArray misses the
                // tail. Example: 5 plain bytes give one 8-byte RC2 block, which is 12 Base64
                // characters.
                csEncrypt.FlushFinalBlock();

                return Convert.ToBase64String(msEncrypt.ToArray());
            }
            catch
            {
                // Any exception, including a key length the provider rejects, returns the plain
                // input.
                return Text;
            }
        }

        /// <summary>
        /// Decrypts a string using the supplied key. Decoding is done using RC2 encryption. 
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="specialKey"></param>
        /// <returns></returns>
        public static string DecryptIt(string Text, string specialKey)
        {
            try
            {
                // Check if the specail key is correct
                if (ENCRYPTION_KEY != specialKey)
                    return Text;

                RC2CryptoServiceProvider key = new RC2CryptoServiceProvider();
                setKeyAndIV(key, specialKey);

                // Not tested for Unicode as it requires USC../Unicode converter            
                byte[] inputByteArray = Convert.FromBase64String(Text);

                // The length of the output byte array must be greater than or equal to the length of the input byte array and the length of the input byte array.
                byte[] output = new byte[inputByteArray.Length];

                // Create a new RC2 Decryptor                 
                ICryptoTransform decrypt = key.CreateDecryptor(key.Key, key.IV);

                // Create a Memory Stream
                MemoryStream msDecrypt = new MemoryStream(inputByteArray);

                // Create the CryptoStream
                CryptoStream csDecrypt = new CryptoStream((Stream)msDecrypt, decrypt, CryptoStreamMode.Read);
                int numBytes = csDecrypt.Read(output, 0, output.Length); // Here numBytes = plainText.Length
                // numBytes trims the unused tail of the buffer. Padding means the ciphertext is
                // never shorter than the plaintext.
                return Encoding.ASCII.GetString(output, 0, numBytes);
            }
            catch
            {
                // Invalid Base64 or bad padding ends here, and the input is returned as it was
                // passed in.
                return Text;
            }
        }
        
    }
}
