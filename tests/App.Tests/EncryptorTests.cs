/*
 * Round-trips a short text file through Encryptor in a fresh temp folder. It encrypts to a
 * separate output path and checks the bytes changed, then decrypts that sealed file in place with
 * the same pass phrase and expects the original text back.
 */
using System.IO;
using Encryption;
using Xunit;

namespace App.Tests
{
    public class EncryptorTests
    {
        [Fact]
        public void EncryptsToAnOutputPathAndBackInPlace()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string plain = Path.Combine(dir, "plain.txt"), sealedFile = Path.Combine(dir, "sealed.bin");
            File.WriteAllText(plain, "a short secret");

            Assert.True(Encryptor.EncryptFile(plain, sealedFile, "pass phrase"));
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(sealedFile));
            // Decrypting takes only the sealed path, so the plain text is written back over that
            // file rather than to a new one.
            Assert.True(Encryptor.DecryptFile(sealedFile, "pass phrase"));
            Assert.Equal("a short secret", File.ReadAllText(sealedFile));
        }
    }
}
