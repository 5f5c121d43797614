/*
 * Checks that Module1.EncryptText changes a sample text and that Module1.DecryptText with the same
 * key gives it back.
 */
using Xunit;

namespace Obsalin.Tests
{
    public class Module1Tests
    {
        [Fact]
        public void EncryptedTextDiffersAndDecryptsBack()
        {
            string encrypted = Module1.EncryptText("Autohaus Berger, Wien", "key");

            Assert.NotEqual("Autohaus Berger, Wien", encrypted);
            Assert.Equal("Autohaus Berger, Wien", Module1.DecryptText(encrypted, "key"));
        }
    }
}
