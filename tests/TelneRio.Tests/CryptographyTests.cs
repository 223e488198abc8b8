/*
 * Checks tvCryptography.GetMD5Hash against fixed digests for ASCII inputs of 0, 3, 62 and 80
 * bytes, and checks that one instance hashing the same text twice gives the same digest both
 * times.
 */
using System;
using System.Text;
using Xunit;

namespace TelneRio.Tests
{
    public class CryptographyTests
    {
        /// <summary>
        /// Hashes the ASCII bytes of text and returns the digest as uppercase hex without dashes,
        /// the form the expected values use.
        /// </summary>
        private static string Md5(tvCryptography crypto, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            return BitConverter.ToString(crypto.GetMD5Hash(ref data)).Replace("-", "");
        }

        /// <summary>
        /// The two longest inputs are longer than the 55 bytes that fit in one 64-byte block with
        /// padding, so they need more than one block.
        /// </summary>
        [Theory]
        [InlineData("", "D41D8CD98F00B204E9800998ECF8427E")]
        [InlineData("abc", "900150983CD24FB0D6963F7D28E17F72")]
        [InlineData("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", "D129A18044FE84F6E7F415F88991A92A")]
        [InlineData("12345678901234567890123456789012345678901234567890123456789012345678901234567890", "57EDF4A22BE3C955AC49DA2E2107B67A")]
        public void GetMD5HashGivesTheRfc1321Digests(string text, string digest)
        {
            Assert.Equal(digest, Md5(new tvCryptography(), text));
        }

        [Fact]
        public void OneInstanceHashesTwice()
        {
            // A second hash on the same instance matching the first shows that no state carries
            // over between calls.
            tvCryptography crypto = new tvCryptography();
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Md5(crypto, "abc"));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Md5(crypto, "abc"));
        }
    }
}
