/*
 * Encrypts and decrypts byte arrays with AES-256 through the Windows CryptoAPI, keyed from a
 * passphrase. Each call acquires a temporary verify-only context of the RSA/AES provider type and
 * derives a fresh key by hashing the UTF-8 passphrase and turning the hash into an AES-256 key. It
 * then runs one CryptEncrypt or CryptDecrypt and frees the key and the context in finally. No
 * state is kept between calls, so encryption and decryption of the same passphrase derive matching
 * keys. Every failed native call goes to ThrowCryptoError, which throws SystemException carrying
 * the Win32 error code and its system text.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CryptoVault
{
    /// <summary>
    /// This class holds all the crypto related functions
    /// </summary>
    internal static class CryptoApiHelper
    {

        /// <summary>
        /// Treats the whole array as the last block, so the provider adds AES padding. For example,
        /// 10 bytes come back as 16 and 16 bytes come back as 32.
        /// </summary>
        public static Byte[] Encrypt
            (
                string passPhrase, 
                Byte[] dataToEncrypt
            )
        {
            return Encrypt(passPhrase, dataToEncrypt, true);
        }

        public static Byte[] Encrypt
            (
                string passPhrase, 
                Byte[] dataToEncrypt,
                bool finalBlock
            )
        {
            // This stays null until both CryptEncrypt calls succeed; if either fails, the method
            // throws instead of returning it.
            Byte[] encryptedData = null;

            IntPtr hProv = IntPtr.Zero;

            IntPtr hKey = IntPtr.Zero;

            try
            {
                // Get a handle to a cryptographic service provider.
                if (!NativeMethods.CryptAcquireContext(ref hProv, null, StringDecoder.Decode(""), NativeMethods.PROV_RSA_AES, NativeMethods.CRYPT_VERIFYCONTEXT))
                    ThrowCryptoError(StringDecoder.Decode(""));

                // The returned key handle belongs to this method, and the finally below destroys
                // it.
                hKey = DeriveKey(hProv, passPhrase);

                // In the first call dataLen is the plaintext length; CryptEncrypt overwrites it
                // with the ciphertext size it would need.
                uint dataLen = (uint)(dataToEncrypt.Length);

                // bufLen is only a capacity here, because the sizing call below passes a null
                // buffer.
                uint bufLen = (uint)(dataToEncrypt.Length);

                // Get the size of the buffer necessary to hold the encrypted data.
                if (!NativeMethods.CryptEncrypt(hKey, IntPtr.Zero, finalBlock, 0, null, ref dataLen, bufLen))
                    ThrowCryptoError(StringDecoder.Decode(""));

                // The buffer is sized for the ciphertext (plaintext plus padding) because
                // CryptEncrypt encrypts in place and writes past the plaintext.
                encryptedData = new Byte[dataLen];

                // Copy the plain text to the buffer
                Buffer.BlockCopy(dataToEncrypt, 0, encryptedData, 0, dataToEncrypt.Length);

                // dataLen has to be reset because the sizing call replaced it. On entry to the
                // second call it says how many bytes are plaintext, and bufLen says how much room
                // the buffer has.
                dataLen = (uint)(dataToEncrypt.Length);

                bufLen = (uint)(encryptedData.Length);

                // The data encrypted by this function will be written to the original buffer used to store the plain text data
                if (!NativeMethods.CryptEncrypt(hKey, IntPtr.Zero, finalBlock, 0, encryptedData, ref dataLen, bufLen))
                    ThrowCryptoError(StringDecoder.Decode(""));
            }
            finally
            {
                // The key is destroyed before the context it was created in is released. Each
                // handle is freed only if it was obtained, so a failure at any step frees just
                // what exists.
                if (hKey != IntPtr.Zero)
                    NativeMethods.CryptDestroyKey(hKey);

                if (hProv != IntPtr.Zero)
                    NativeMethods.CryptReleaseContext(hProv, 0);
            }
            return encryptedData;
            }

        /// <summary>
        /// Decrypts the whole array as the last block, so the provider checks and strips the
        /// padding that Encrypt added.
        /// </summary>
        public static Byte[] Decrypt
              (
                 string passPhrase, 
                 Byte[] dataToDecrypt
               )
        {
            return Decrypt(passPhrase, dataToDecrypt, true);
        }

        public static Byte[] Decrypt
              (
                 string passPhrase, 
                 Byte[] dataToDecrypt, 
                 bool finalBlock
               )
        {
            // The input is cloned because CryptDecrypt overwrites its buffer; the caller's array
            // keeps the ciphertext even when decryption fails.
            Byte[] decryptedData = dataToDecrypt.Clone() as Byte[];

            IntPtr hProv = IntPtr.Zero;

            IntPtr hKey = IntPtr.Zero;

            try
            {
                // Get a handle to a cryptographic service provider.
                if (!NativeMethods.CryptAcquireContext(ref hProv, null, StringDecoder.Decode(""), NativeMethods.PROV_RSA_AES, NativeMethods.CRYPT_VERIFYCONTEXT))
                    ThrowCryptoError(StringDecoder.Decode(""));

                hKey = DeriveKey(hProv, passPhrase);

                // On entry bufLen is the ciphertext length. On success CryptDecrypt lowers it to
                // the plaintext length, for example from 16 to 10 once the padding is removed.
                uint bufLen = (uint)(decryptedData.Length);

                if (!NativeMethods.CryptDecrypt(hKey, IntPtr.Zero, finalBlock, 0, decryptedData, ref bufLen))
                    ThrowCryptoError(StringDecoder.Decode(""));

                // This trims the padding bytes that remain at the end of the in-place buffer.
                Array.Resize(ref decryptedData, (int)bufLen);
            }
            finally
            {
                if (hKey != IntPtr.Zero)
                    NativeMethods.CryptDestroyKey(hKey);
                if (hProv != IntPtr.Zero)
                    NativeMethods.CryptReleaseContext(hProv, 0);
            }
            return decryptedData;
        }

        /// <summary>
        /// Hashes the passphrase and derives an AES-256 key from the hash within hProv. The caller
        /// must destroy the key before releasing hProv.
        /// </summary>
        private static IntPtr DeriveKey(IntPtr hProv, string passPhrase)
        {
            IntPtr hHash = IntPtr.Zero;
            IntPtr hKey = IntPtr.Zero;
            try
            {
                // SHA-512 is tried first and SHA-1 only if the provider refuses it. The two hashes
                // give different keys, so data encrypted under one cannot be decrypted where the
                // other is chosen.
                if (!NativeMethods.CryptCreateHash(hProv, NativeMethods.CALG_SHA_512, IntPtr.Zero, 0, ref hHash))
                {
                    if (!NativeMethods.CryptCreateHash(hProv, NativeMethods.CALG_SHA, IntPtr.Zero, 0, ref hHash))
                        ThrowCryptoError(StringDecoder.Decode(""));
                }
                // UTF-8 bytes make a non-ASCII passphrase hash the same way on every machine.
                byte[] pwd = System.Text.Encoding.UTF8.GetBytes(passPhrase);
                if (!NativeMethods.CryptHashData(hHash, pwd, (uint)pwd.Length, 0))
                    ThrowCryptoError(StringDecoder.Decode(""));
                // The key bytes come from the hash value. CRYPT_EXPORTABLE only allows the key to
                // be exported, which is never done here.
                if (!NativeMethods.CryptDeriveKey
                    (
                       hProv,
                       NativeMethods.CALG_AES_256,
                       hHash,
                       NativeMethods.CRYPT_EXPORTABLE,
                       ref hKey
                    ))
                    ThrowCryptoError(StringDecoder.Decode(""));
            }
            finally
            {
                // The hash is not needed once the key exists, so it is destroyed whether or not
                // the derivation succeeded.
                if (hHash != IntPtr.Zero)
                    NativeMethods.CryptDestroyHash(hHash);
            }
            return hKey;
        }

        /// <summary>
        /// call this function when a crypto call failed
        /// </summary>
        ///<param name="msg"></param>
        private static void ThrowCryptoError(string msg)
        {
            // The error is read first, before FormatMessage or any other call can replace the
            // thread's last-error value. The SetLastError imports make that value available.
            uint hr = (uint)Marshal.GetLastWin32Error();

            // This buffer holds up to 500 characters of system text. It stays empty if
            // FormatMessage knows no text for the code, because the return value is not checked.
            var hrmsg = new StringBuilder(500);

            try
            {
                NativeMethods.FormatMessage(NativeMethods.FORMAT_MESSAGE_FROM_SYSTEM,
                    null,
                    hr,
                    0,
                    hrmsg,
                    500,
                    null);
            }
            catch
            {
                // not all errors are in KERNEL : http://msdn.microsoft.com/en-us/library/ms679360(VS.85).aspx
                hrmsg.Append(StringDecoder.Decode(""));
            }
            // Passes the caller's message, the numeric code and the system text as the three
            // format arguments. No handle is freed here, because the callers' finally blocks do
            // that.
            throw new System.SystemException
                (
                string.Format
                    (
                     StringDecoder.Decode(""),
                       msg,
                         hr,
                     hrmsg.ToString()
                    )
                );
        }

        /// <summary>
        /// P-invoke calls to c dlls to use the CryptoAPI
        /// </summary>
        private static class NativeMethods
        {
            #region Constants

            /// <summary>
            /// These class and type bits combine into the CALG ids below. For example, CALG_AES_256
            /// is 0x6000 | 0x600 | 0x10 = 0x6610, and CALG_SHA_512 is 0x8000 | 0 | 0xE = 0x800e.
            /// </summary>
            private const uint ALG_CLASS_HASH = 0x00008000;

            private const uint ALG_TYPE_ANY = 0;

            private const uint ALG_CLASS_DATA_ENCRYPT = 0x00006000;

            private const uint ALG_TYPE_STREAM = 0x00000800;

            private const uint ALG_TYPE_BLOCK = 0x00000600;

            private const uint ALG_SID_RC4 = 1;

            private const uint ALG_SID_DES = 1;

            private const uint ALG_SID_RC2 = 2;

            private const uint ALG_SID_MD5 = 3;

            public const string MS_DEF_PROV = "Microsoft Base Cryptographic Provider v1.0";

            public const string MS_ENH_RSA_AES_PROV = "Microsoft Enhanced RSA and AES Cryptographic Provider";

            public const uint PROV_RSA_FULL = 1;

            public const uint PROV_RSA_AES = 24;

            /// <summary>
            /// A verify-only context needs no stored key container, which is why the container
            /// argument is null.
            /// </summary>
            public const uint CRYPT_VERIFYCONTEXT = 0xF0000000;

            public const uint CRYPT_EXPORTABLE = 1;

            public static readonly uint CALG_MD5 = 0x00008003;

            public static readonly uint CALG_DES = 0x00006601;

            public static readonly uint CALG_RC2 = 0x00006602;

            public static readonly uint CALG_RC4 = 0x00006801;

            public static readonly uint CALG_AES_128 = 0x0000660E;

            public static readonly uint CALG_AES_256 = 0x00006610;

            public static readonly uint CALG_SHA = 0x00008004;

            public static readonly uint CALG_SHA_512 = 0x0000800e;

            private const string ADVAPI32_DLL = "advapi32.dll";

            private const string KERNEL32_DLL = "kernel32.dll";
            #endregion

            #region c dll signature

            /// <summary>
            /// SetLastError = true keeps the failure code so that Marshal.GetLastWin32Error in
            /// ThrowCryptoError can read it.
            /// </summary>
            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptAcquireContext
                (
                ref IntPtr phProv,
                string pszContainer,
                string pszProvider,
                uint dwProvType,
                uint dwFlags
                );

            [DllImport(ADVAPI32_DLL)]
            public static extern bool CryptReleaseContext
                (
                IntPtr hProv,
                uint dwFlags
                );

            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptDeriveKey
                (
                IntPtr hProv,
                uint Algid,
                IntPtr hBaseData,
                uint dwFlags,
                ref IntPtr hKey
                );

            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptCreateHash
                (
                IntPtr hProv,
                uint Algid,
                IntPtr hKey,
                uint dwFlags,
                ref IntPtr phHash
                );

            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptHashData
                (
                IntPtr hHash,
                byte[] pbData,
                uint dwDataLen,
                uint dwFlags
                );

            /// <summary>
            /// pdwDataLen holds the plaintext byte count going in and the ciphertext length coming
            /// out, and dwBufLen is the buffer capacity. A null pbData only asks for the size
            /// needed.
            /// </summary>
            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptEncrypt
                (
                IntPtr hKey,
                IntPtr hHash,
                [MarshalAs(UnmanagedType.Bool)]
            bool Final,
                uint dwFlags,
                byte[] pbData,
                ref uint pdwDataLen,
                uint dwBufLen
                );

            /// <summary>
            /// There is no capacity argument because decrypted data is never longer than its input,
            /// so pdwDataLen shrinks in place.
            /// </summary>
            [DllImport(ADVAPI32_DLL, SetLastError = true)]
            public static extern bool CryptDecrypt
                (
                IntPtr hKey,
                IntPtr hHash,
                [MarshalAs(UnmanagedType.Bool)]
            bool Final,
                uint dwFlags,
                byte[] pbData,
                ref uint pdwDataLen
                );

            [DllImport(ADVAPI32_DLL)]
            public static extern bool CryptDestroyHash
                (
                IntPtr hHash
                );

            [DllImport(ADVAPI32_DLL)]
            public static extern bool CryptDestroyKey
                (
                IntPtr hKey
                );

            /// <summary>
            /// Makes FormatMessage look the code up in the system message table.
            /// </summary>
            public const uint FORMAT_MESSAGE_FROM_SYSTEM = 0x1000;

            public const uint FORMAT_MESSAGE_FROM_HMODULE = 0x0800;

            /// <summary>
            /// nSize is counted in characters and matches the StringBuilder's capacity, and the
            /// output goes into lpBuffer.
            /// </summary>
            [DllImport(KERNEL32_DLL)]
            public static extern uint FormatMessage
                (
                uint dwFlags,
                string lpSource,
                uint dwMessageId,
                uint dwLanguageId,
                StringBuilder lpBuffer,
                uint nSize,
                string[] Arguments
                );
            #endregion c dll signature
        }
    }
}
