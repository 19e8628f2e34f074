/*
 * Encrypts a JSON card list with a user id string as the key. It checks the round trip, that two
 * encryptions of the same value differ, and that a wrong id or a single flipped bit makes
 * decryption throw.
 */
using System;
using System.Security.Cryptography;
using Dralevik.Mobile.Helpers;
using Xunit;

namespace Dralevik.Mobile.Tests.Rules
{
    public class EncryptHelperTests
    {
        [Fact]
        public void AValueDecryptsOnlyUnderTheUserIdItWasEncryptedWith()
        {
            // The non-ASCII name checks that such characters survive the round trip unchanged.
            const string cards = "[{\"id\":7,\"last4\":\"4242\",\"name\":\"Zoë Ünal\"}]";

            var encrypted = EncryptHelper.Encrypt(cards, "42");

            Assert.DoesNotContain("4242", encrypted);
            Assert.Equal(cards, EncryptHelper.Decrypt(encrypted, "42"));
            // Encrypting the same text twice gives different output, so each encryption carries
            // its own random part.
            Assert.NotEqual(encrypted, EncryptHelper.Encrypt(cards, "42"));
            Assert.Throws<CryptographicException>(() => EncryptHelper.Decrypt(encrypted, "43"));
            Assert.Throws<CryptographicException>(() => EncryptHelper.Decrypt(encrypted, "-1"));

            var tampered = Convert.FromBase64String(encrypted);
            // One bit flipped at byte 40 of the decoded ciphertext must make decryption throw
            // rather than return altered text.
            tampered[40] ^= 1;
            Assert.Throws<CryptographicException>(() => EncryptHelper.Decrypt(Convert.ToBase64String(tampered), "42"));
        }
    }
}
