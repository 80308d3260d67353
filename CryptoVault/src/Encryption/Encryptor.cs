using System;
using System.IO;
using System.Diagnostics;
using CryptoVault;

namespace Encryption
{
    /// <summary>
    /// This class encrypts and decrypts files which can be any size including huge files
    /// </summary>
    public static class Encryptor
    {
        #region VARIABLES

        /// <summary>
        /// Success
        /// </summary>
        private const string SUCCESS = "Sucessfully encrypted";

        /// <summary>
        /// static counter to get available memory
        /// </summary>
        private static int availableMemory = -1;

        /// <summary>
        /// Memory Counter instance
        /// </summary>
        private static PerformanceCounter memCounter;
        /// <summary>
        /// We want to avoid large memory usage on server and even Desktop
        /// so instead of returning all the free memory we return 40% of free memory 
        /// which is just fine for most large operations
        /// </summary>
        private static int AvailableMemory
        {
            get
            {
                if (availableMemory < 0)
                {
                    try
                    {
                        memCounter = new PerformanceCounter(StringDecoder.Decode(""), StringDecoder.Decode(""));
                    }
                    catch (InvalidOperationException)
                    {
                        // without the counter the whole buffer is used
                        return availableMemory = BUFFER_SIZE;
                    }
                    float freeMem = memCounter.NextValue();
                    double d = (freeMem / 2);
                    availableMemory = Convert.ToInt32(d * 0.40);
                }

                return availableMemory;
            }
        }

        /// <summary>
        /// Maximum bytes per buffer... 100 MB is good size?
        /// </summary>
        private const int BUFFER_SIZE = 104857600;
        private static int BufferSize
        {
            get
            {
                int buffer = Math.Min
                    (
                    BUFFER_SIZE,
                    AvailableMemory
                    );

                return buffer;
            }
        }
        #endregion VARIABLES

        #region IMPLEMENTATION

        /// <summary>
        /// Simple encryption for small files
        /// </summary>
        /// <param name="inputPath"></param>
        /// <param name="outputPath"></param>
        /// <param name="passphrase"></param>
        /// <returns></returns>
        private static bool EncryptSmallFile
            (
            string inputPath,
            string outputPath,
            string passphrase
            )
        {
            bool bResult = false;

            Byte[] bytArrFileBytes = null;

            Byte[] bytArrEncrypted = null;
          
            try
            {
                // Fail if we don't have a file.
                if (!File.Exists(inputPath)) return bResult;

                using (FileStream fileStream = File.Open(inputPath, FileMode.Open, FileAccess.Read))
                {
                    bytArrFileBytes = new byte[fileStream.Length];

                    fileStream.Read(bytArrFileBytes, 0, (int)fileStream.Length);
                }

                bytArrEncrypted = CryptoApiHelper.Encrypt(passphrase, bytArrFileBytes);

                // Write out the encrypted file.
                using (FileStream fileStream = File.Open(outputPath, FileMode.Create, FileAccess.Write))
                {
                    using (BinaryWriter writer = new BinaryWriter(fileStream))
                    {
                        writer.Write(bytArrEncrypted);
                    }
                }
                bResult = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                bytArrFileBytes = null;

                bytArrEncrypted = null;

                GC.Collect();
                 
            }

            return bResult;
        }

        /// <summary>
        /// simple decryption for small files
        /// </summary>
        /// <param name="inputPath"></param>
        /// <param name="outputPath"></param>
        /// <param name="passphrase"></param>
        /// <returns></returns>
        private static bool DecryptSmallFile
            (
              string inputPath,
              string outputPath,
              string passphrase
            )
        {
            bool bResult = false;

            Byte[] bytArrFileBytes = null;

            Byte[] bytArrDecrypted = null;

            try
            {
                // Fail if we don't have a file.
                if (!File.Exists(inputPath)) return bResult;

                using (FileStream fileStream = File.Open(inputPath, FileMode.Open, FileAccess.Read))
                {
                    bytArrFileBytes = new byte[fileStream.Length];

                    fileStream.Read(bytArrFileBytes, 0, (int)fileStream.Length);
                }

                bytArrDecrypted = CryptoApiHelper.Decrypt(passphrase, bytArrFileBytes);

                // Write out the Decrypted file.
                using (FileStream fileStream = File.Open(outputPath, FileMode.Create, FileAccess.Write))
                {

                    using (BinaryWriter writer = new BinaryWriter(fileStream))
                    {
                        writer.Write(bytArrDecrypted);
                    }
                }
                bResult = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                bytArrFileBytes = null;

                bytArrDecrypted = null;

                GC.Collect();

            }
            return bResult;
        }

        #endregion IMPLEMENTATION

        #region PUBLIC CALLS

        /// <summary>
        /// Encrypt file using passPhrase to any output path (stream can be written to file)
        /// Path can be same and it will encrypt the original file
        /// </summary>
        /// <param name="inputPath">input file path to read from</param>
        /// <param name="outputPath">output file path to encrypt to</param>
        /// <param name="passPhrase">passphrase to encrypt the file</param>
        /// <returns></returns>
        public static bool EncryptFile
            (
              string inputPath,
              string outputPath,
              string passPhrase
            )
        {
            /*validations*/
            bool bResult = false;

            if (!File.Exists(inputPath))
                throw (new FileNotFoundException(StringDecoder.Decode("")));

            if (outputPath == string.Empty || outputPath == null)
                throw (new ArgumentNullException(StringDecoder.Decode("")));

            if (passPhrase == string.Empty || passPhrase == null)
                throw (new ArgumentNullException(StringDecoder.Decode("")));


            // when encrypting in place we write into a temp file first
            string destFile = outputPath;

            bool writeToTemp = outputPath == inputPath;

            if (writeToTemp)
                destFile = outputPath + StringDecoder.Decode("");

            // Our file should already exist.
            try
            {
                using (FileStream source = File.Open(inputPath, FileMode.Open, FileAccess.Read))
                {
                    long lDataLength = source.Length;

                    long lBufferLength = BufferSize;

                    if (lDataLength <= lBufferLength)
                    {
                        source.Close();

                        return EncryptSmallFile(inputPath, outputPath, passPhrase);
                    }

                    using (FileStream dest = File.Open(destFile, FileMode.Create, FileAccess.Write))
                    {
                        // Set the destination file as hidden while its initially created
                        File.SetAttributes(destFile, FileAttributes.Hidden);

                        using (BinaryWriter writer = new BinaryWriter(dest))
                        {
                            long lLeft = source.Length;

                            while (lLeft != 0)
                            {
                                byte[] bytArrData = null;

                                byte[] bytArrEncrypted = null;

                                try
                                {
                                    int iChunk = Math.Min(BufferSize, IntConverter.Int64ToInt32(lLeft));

                                    bytArrData = new byte[iChunk];

                                    int iBytesRead = source.Read(bytArrData, 0, iChunk);

                                    lLeft -= iBytesRead;

                                    bytArrEncrypted = CryptoApiHelper.Encrypt(passPhrase, bytArrData, lLeft == 0);

                                    writer.Write(bytArrEncrypted);
                                }
                                finally
                                {
                                    bytArrData = null;

                                    bytArrEncrypted = null;

                                    GC.Collect();
                                }
                            }
                        }
                    }
                    // The finished file is no longer hidden
                    File.SetAttributes(destFile, File.GetAttributes(destFile) & ~FileAttributes.Hidden);
                }
                // If we got this far w/out error and we're doing the same file, overwrite the encrypted copy.
                if (writeToTemp) File.Replace(destFile, outputPath, null);

                bResult = true;
            }
            catch (Exception)
            {
                // Get rid of our failed attempt
                if (destFile != inputPath && File.Exists(destFile)) File.Delete(destFile);

                // Puke
                throw;
            }

            return bResult;
        }

        /// <summary>
        /// Encrypt same file with supplied passPhrase
        /// </summary>
        /// <param name="inputPath">input file path to read and encrypt in place</param>
        /// <param name="passPhrase">passphrase to encrypt the file</param>
        /// <returns></returns>
        public static bool EncryptFile
            (
              string inputPath,
              string passPhrase
            )
        {
            return EncryptFile(inputPath, inputPath, passPhrase);
        }

        /// <summary>
        /// Encrypt same file with the built-in passphrase
        /// </summary>
        /// <param name="inputPath">input file path to read and encrypt in place</param>
        /// <returns></returns>
        public static bool EncryptFile
            (
              string inputPath
             )
        {
            return EncryptFile(inputPath, StringDecoder.Decode(""));
        }

        /// <summary>
        /// Decrypt file using passPhrase to any output path (stream can be written to file)
        /// Path can be same and it will decrypt the original file
        /// </summary>
        /// <param name="inputPath">input file path to read from</param>
        /// <param name="outputPath">output file path to decrypt to</param>
        /// <param name="passPhrase">passphrase to decrypt the file</param>
        /// <returns></returns>
        public static bool DecryptFile
            (
              string inputPath,
              string outputPath,
              string passPhrase
            )
        {
            // validations
            bool bResult = false;

            if (!File.Exists(inputPath))
                throw (new FileNotFoundException(StringDecoder.Decode("")));

            if (outputPath == string.Empty || outputPath == null)
                throw (new ArgumentNullException(StringDecoder.Decode("")));

            if (passPhrase == string.Empty || passPhrase == null)
                throw (new ArgumentNullException(StringDecoder.Decode("")));


            // when decrypting in place we write into a temp file first
            string destFile = outputPath;

            bool writeToTemp = outputPath == inputPath;

            if (writeToTemp)
                destFile = outputPath + StringDecoder.Decode("");

            // Our file should already exist.
            try
            {
                using (FileStream source = File.Open(inputPath, FileMode.Open, FileAccess.Read))
                {
                    long lDataLength = source.Length;

                    long lBufferLength = BufferSize;

                    if (lDataLength <= lBufferLength)
                    {
                        source.Close();

                        return DecryptSmallFile(inputPath, outputPath, passPhrase);
                    }

                    using (FileStream dest = File.Open(destFile, FileMode.Create, FileAccess.Write))
                    {
                        // Set the destination file as hidden while its initially created
                        File.SetAttributes(destFile, FileAttributes.Hidden);

                        using (BinaryWriter writer = new BinaryWriter(dest))
                        {
                            long lLeft = source.Length;

                            while (lLeft != 0)
                            {
                                byte[] bytArrData = null;

                                byte[] bytArrUnEncrypted = null;

                                try
                                {
                                    int iChunk = Math.Min(BufferSize, IntConverter.Int64ToInt32(lLeft));

                                    bytArrData = new byte[iChunk];

                                    int iBytesRead = source.Read(bytArrData, 0, iChunk);

                                    lLeft -= iBytesRead;

                                    bytArrUnEncrypted = CryptoApiHelper.Decrypt(passPhrase, bytArrData, lLeft == 0);

                                    writer.Write(bytArrUnEncrypted);
                                }
                                finally
                                {
                                    bytArrData = null;

                                    bytArrUnEncrypted = null;

                                    GC.Collect();
                                }
                            }
                        }
                    }
                    // The finished file is no longer hidden
                    File.SetAttributes(destFile, File.GetAttributes(destFile) & ~FileAttributes.Hidden);
                }
                // If we got this far w/out error and we're doing the same file, overwrite the decrypted copy.
                if (writeToTemp) File.Replace(destFile, outputPath, null);

                bResult = true;
            }
            catch (Exception)
            {
                // Get rid of our failed attempt
                if (destFile != inputPath && File.Exists(destFile)) File.Delete(destFile);

                // Puke
                throw;
            }
            return bResult;
        }

        /// <summary>
        /// Decrypt same file with supplied passPhrase
        /// </summary>
        /// <param name="inputPath">input file path to read and decrypt in place</param>
        /// <param name="passPhrase">passphrase to decrypt the file</param>
        /// <returns></returns>
        public static bool DecryptFile
            (
              string inputPath,
              string passPhrase
            )
        {
            return DecryptFile(inputPath, inputPath, passPhrase);
        }

        /// <summary>
        /// Decrypt same file with the built-in passphrase
        /// </summary>
        /// <param name="inputPath">input file path to read and decrypt in place</param>
        /// <returns></returns>
        public static bool DecryptFile
            (
              string inputPath
             )
        {
            return DecryptFile(inputPath, StringDecoder.Decode(""));
        }
        #endregion PUBLIC CALLS

        private static class IntConverter
        {
            public static int Int64ToInt32(long lval)
            {
                if (lval >= 0)
                {
                    if (lval > int.MaxValue)
                        return int.MaxValue;
                    return (int)lval;
                }
                if (lval < int.MinValue)
                    return int.MinValue;
                return (int)lval;
            }
        }
    }
}
