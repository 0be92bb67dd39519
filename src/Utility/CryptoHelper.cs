/*
 * Appends DSA signatures to a file and later checks them against the matching public key. SignFile
 * copies the file into a temporary file one megabyte block at a time and signs each zero-padded
 * block with the private key. It then writes a trailer holding the signatures, a two-byte
 * signature count and a four-byte version number, and swaps the temporary file in for the
 * original. VerifyFile reads the version from the last four bytes. For version 2 it rebuilds the
 * same blocks from the content before the trailer and checks each against its stored signature; it
 * also accepts a version-1 layout holding one signature over the whole file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace BelriMex.Utility
{
    public static class CryptoHelper
    {
        /// <summary>
        /// Keys in the XML form read by FromXmlString; SignFile loads the private key and
        /// VerifyFile the public one.
        /// </summary>
        const string privateKeyXML = "PRIVATE_KEY_XML_PLACEHOLDER";
        const string publicKeyXML = "<DSAKeyValue><P>9eeKsFj7tLeiowPIt5ALGwF769zPjA6+vIBcu9Kgw53/zKbx6FxFCIh5jtubjQVzhEyfeAW8dRgKcYvZMPwtupskNKwwf2TwCH/O7Bus78/8hjoFmGjAEdvWYNj6IxYWe3Eo5lvWYQsAO+yyXOYi2rDgWJIBE6Z++zxqdqHLpeU=</P><Q>h9vqeTE56MeINAMasAynv8o0WKE=</Q><G>Xiu3DlgcZ41XUyEcaUiHepRPRsLansCPTeV47W2xwdbaJMfTHL/TCsUIkl1Yfo3XznP5DVNPaPQBhMtIvfxySO0GLnHYpEwIjCj8gK0YX4vDDBJfmUD8iBwva71Ms1n8O5Nfbf4dgPmr7E5xVzNusG5b/8i8Ebg2fJGE+HVH9l4=</G><Y>8XuURbjbYi6EERmLWSCZPFnzObAgLuJ2EKgS3yWonIJJT64M7Jfr20v9+6YYIMNcj89smFtW5i0nMuHdfQwDhUtT6A8Hj+wu7hE5dLvGu4ZGz21hf3KkM4Rf3lrSpx45Pyv7uDjtYSnxP8bPwWhmT+Xes/U2Lx8eG8W+HBroVwM=</Y><J>AAAAAc9b9c4KYmYJLFR1J4pw5pDQm9moO23dyxriaq6QzDobfMC9RSE3jVnXo6gxws7+aqZx11+f8J3uYhwlLF6F4iIcotDVSkE2BLGDT+qEQ3/g7DOvEGnlVjWqVSMb5/PpGpoCh6kxmI4KKoinZA==</J><Seed>0m0eYTsloqEuZaZIPhrMqkkIryU=</Seed><PgenCounter>qg==</PgenCounter></DSAKeyValue>";

        /// <summary>
        /// Bytes reserved in the trailer for each signature; SignData output is copied into 40-byte
        /// slots and VerifyFile reads slots of the same size.
        /// </summary>
        private const int signatureSize = 40;
        private const int magicNumberSize = 4;
        private const int signatureCountSize = 2;
        /// <summary>
        /// Trailer version markers compared with the last four bytes, which are read in
        /// BitConverter's machine byte order; any other value makes VerifyFile return false.
        /// </summary>
        private const uint magicNumberVersion1 = 0x8913CAB4u;
        private const uint magicNumberVersion2 = 0xAFA7B712u;

        /// <summary>
        /// Size of each signed block; a 2.5 MB file (2,621,440 bytes) gives 2,621,440 / 1,048,576 =
        /// 2, plus one, so 3 signatures and a trailer of 3 × 40 + 2 + 4 = 126 bytes.
        /// </summary>
        private const int fileBytesPerSignature = 1048576;  //1 mb per signature

        /// <summary>
        /// Rewrites filePath with a version-2 trailer. Every exception is traced and swallowed, so
        /// a caller cannot tell from this method whether signing happened.
        /// </summary>
        public static void SignFile(string filePath)
        {
            // Step 1:  Copy the existing file to a new name
            //           For large files this could be a very CPU intensive process
            string temporaryFilePath = Path.GetTempFileName();
            // The original is deleted only after the temporary copy and its trailer have been
            // fully written and the stream closed; the copy is then moved into its place.
            try
            {
                // Truncate works here because GetTempFileName has already created the file as
                // empty.
                using (FileStream destination = new FileStream(temporaryFilePath, FileMode.Truncate))
                {
                    byte[] fileSignature = null;
                    ushort signatureCount = 0;
                    using (FileStream source = new FileStream(filePath, FileMode.Open))
                    {
                        using (DSACryptoServiceProvider DSA = new DSACryptoServiceProvider())
                        {
                            DSA.FromXmlString(privateKeyXML);
                            // Integer division plus one means a file whose length is an exact
                            // multiple of a megabyte gets one extra signature over an all-zero
                            // block: exactly 2 MB gives 3 signatures, and an empty file gets 1.
                            signatureCount = (ushort)((source.Length / fileBytesPerSignature) + 1);
                            fileSignature = new byte[(signatureCount*signatureSize)+signatureCountSize+magicNumberSize];

                            byte[] fileBlock = new byte[fileBytesPerSignature];
                            byte[] signature = null;
                            int numBytesRead = 0;
                            // for each signature we will be creating sign a megabyte of data
                            for(int i=0; i< signatureCount; i++)
                            {
                                // Clearing first means the last, short block is signed as its
                                // bytes followed by zeros up to a full megabyte; VerifyFile pads
                                // the same way, so both sides hash identical 1 MB buffers.
                                Array.Clear(fileBlock, 0, fileBytesPerSignature);
                                // Only the real bytes are copied to the destination, so the
                                // padding never enters the output file.
                                numBytesRead = Math.Min(fileBytesPerSignature, (int)(source.Length - source.Position));
                                source.Read(fileBlock, 0, numBytesRead);
                                destination.Write(fileBlock, 0, numBytesRead);
                                signature = DSA.SignData(fileBlock);
                                // Traces the first eight signature bytes in hex; VerifyFile traces
                                // the same value for each block, so the two logs can be compared.
                                Trace.WriteLine(string.Format("signature block {0} = {1}", i, BitConverter.ToUInt64(signature, 0).ToString("X")));
                                Array.Copy(signature, 0, fileSignature, i * signatureSize, signatureSize);
                            }
                        }
                    }

                    // add the number of signatures
                    Array.Copy(BitConverter.GetBytes(signatureCount), 0, fileSignature, signatureCount*signatureSize, signatureCountSize);

                    // add the magic number
                    Array.Copy(BitConverter.GetBytes(magicNumberVersion2), 0, fileSignature, (signatureCount * signatureSize)+signatureCountSize, magicNumberSize);

                    // now write the cypto signature at the end of the file
                    destination.Write(fileSignature, 0, fileSignature.Length);
                }

                File.Delete(filePath);
                File.Move(temporaryFilePath, filePath);
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("SignFile Error: " + ex.ToString());
            }

            try
            {
                // The temporary file is removed only while the original path also exists. If the
                // move failed after the original was deleted, the temporary file is then the only
                // copy and is kept.
                if (File.Exists(temporaryFilePath) && File.Exists(filePath))
                {
                    File.Delete(temporaryFilePath);
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("SignFile Error Deleting temp file: " + ex.ToString());
            }
        }

        /// <summary>
        /// Returns true only when the trailer version is recognised and every stored signature
        /// verifies; an unknown version returns false. Exceptions from opening or reading
        /// propagate, and a file shorter than four bytes makes the first Seek throw.
        /// </summary>
        public static bool VerifyFile(string filePath)
        {
            uint magicNumber = 0;
            using (FileStream sourceFile = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] magicNumberBuffer = new byte[magicNumberSize];
                // read the last 4 bytes
                sourceFile.Seek(-magicNumberSize, SeekOrigin.End);
                sourceFile.Read(magicNumberBuffer, 0, magicNumberSize);
                magicNumber = BitConverter.ToUInt32(magicNumberBuffer, 0);
                // Version 1 holds one signature over the whole file, with the 40 signature bytes
                // and 4 version bytes at its end.
                if (magicNumber == magicNumberVersion1)
                {
                    Trace.WriteLine("Detected file signature version 1");
                    byte[] fileSignature = new byte[signatureSize];
                    // For this layout the whole file is loaded into memory.
                    byte[] fileContents = new byte[sourceFile.Length];
                    sourceFile.Seek(0, SeekOrigin.Begin);
                    sourceFile.Read(fileContents, 0, fileContents.Length);
                    Array.Copy(fileContents, fileContents.Length - signatureSize - magicNumberSize, fileSignature, 0, signatureSize);
                    // Zeroing rather than trimming keeps the buffer at full file length, so the
                    // data verified is the content followed by 44 zero bytes.
                    Array.Clear(fileContents, fileContents.Length - signatureSize - magicNumberSize, signatureSize + magicNumberSize);

                    using (DSACryptoServiceProvider DSA = new DSACryptoServiceProvider())
                    {
                        DSA.FromXmlString(publicKeyXML);

                        return DSA.VerifyData(fileContents, fileSignature);
                    }

                }
                else if (magicNumber == magicNumberVersion2)
                {
                    Trace.WriteLine("Detected file signature version 2");
                    // get the number of signatures
                    byte[] numBuffer = new byte[signatureCountSize];
                    // The count sits in the two bytes just before the version number.
                    sourceFile.Seek(-(magicNumberSize+signatureCountSize), SeekOrigin.End);
                    sourceFile.Read(numBuffer, 0, signatureCountSize);
                    int numSigs = BitConverter.ToUInt16(numBuffer, 0);
                    
                    Trace.WriteLine(string.Format("Detected {0} signature blocks", numSigs));

                    // the signed content must span exactly the number of blocks that were signed
                    long contentLength = sourceFile.Length - ((long)numSigs * signatureSize) - signatureCountSize - magicNumberSize;
                    // Uses the same formula as SignFile. With a count of 3 and its 126-byte
                    // trailer, the content must be 2,097,152 to 3,145,727 bytes; a count too large
                    // for the file makes contentLength negative.
                    if (contentLength < 0 || (contentLength / fileBytesPerSignature) + 1 != numSigs)
                        return false;

                    List<byte[]> signatures = new List<byte[]>(numSigs);
                    // Positions the stream at the first signature, which starts right after the
                    // content.
                    sourceFile.Seek(-(magicNumberSize + signatureCountSize + signatureSize * numSigs), SeekOrigin.End);
                    // read the all the appended signatures
                    for (int i = 0; i < numSigs; i++)
                    {
                        byte[] signature = new byte[signatureSize];
                        sourceFile.Read(signature, 0, signatureSize);
                        signatures.Add(signature);
                        Trace.WriteLine(string.Format("signature block {0} = {1}", i, BitConverter.ToUInt64(signature, 0).ToString("X")));
                    }
                    // return back to beginning of file
                    sourceFile.Seek(0, SeekOrigin.Begin);
                    // Reads restart at offset 0 and continue sequentially, so block i is read
                    // right after block i-1.
                    byte[] signatureBlock = new byte[fileBytesPerSignature];
                    // total amount of file to block next sig
                    int totalSize = (numSigs * signatureSize) + signatureCountSize + magicNumberSize;
                    // verify signature blocks
                    using (DSACryptoServiceProvider DSA = new DSACryptoServiceProvider())
                    {
                        DSA.FromXmlString(publicKeyXML);
                        for (int i = 0; i < numSigs; i++)
                        {
                            Array.Clear(signatureBlock, 0, fileBytesPerSignature);
                            // The length cap stops at the end of the content, so trailer bytes
                            // never enter a block; the buffer was cleared first to match
                            // SignFile's zero padding.
                            sourceFile.Read(signatureBlock, 0, Math.Min(fileBytesPerSignature, (int)(sourceFile.Length - totalSize - sourceFile.Position)));

                            // The first failing block ends verification with false.
                            if (DSA.VerifyData(signatureBlock, signatures[i]) == false)
                                return false;
                        }
                    }
                    return true;
                }
            }

            return false;
        }
    }
}
