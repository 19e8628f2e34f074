/*
 * Encrypt draws a random salt, derives an AES key and a separate HMAC key from the key string and
 * that salt, encrypts the UTF-8 text in CBC mode, and appends an HMAC-SHA256 over everything
 * before it. Decrypt reads the salt back, derives the same two keys, checks the HMAC before any
 * decryption, and only then decrypts. Both paths share the layout constants and DeriveKeys, so the
 * sizes and the order in which keys are drawn must stay the same on both.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dralevik.Mobile.Helpers
{
    /// <summary>
    /// AES encryption of stored text under a key string (e.g. the user id). The result is Base64 of
    /// salt, IV, cipher text and an HMAC over them; a different key fails the HMAC check on decrypt.
    /// </summary>
    public static class EncryptHelper
    {
        /// <summary>
        /// The layout in bytes is salt 16, IV 16, cipher text, then MAC 32. For example, "hello"
        /// pads to one 16-byte block, so the result is 80 bytes, or 108 Base64 characters.
        /// </summary>
        private const int SALT_SIZE = 16;
        private const int IV_SIZE = 16;
        private const int KEY_SIZE = 32;
        private const int MAC_SIZE = 32;
        /// <summary>
        /// This is the PBKDF2 round count; changing it yields different keys, so values stored
        /// earlier would fail the MAC check.
        /// </summary>
        private const int ITERATIONS = 10000;

        public static string Encrypt(string plainText, string key)
        {
            if (plainText == null)
            {
                throw new ArgumentNullException(nameof(plainText));
            }

            var salt = new byte[SALT_SIZE];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }

            DeriveKeys(key, salt, out var encryptionKey, out var macKey);

            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = encryptionKey;
                aes.GenerateIV();

                byte[] cipherBytes;
                using (var encryptor = aes.CreateEncryptor())
                using (var stream = new MemoryStream())
                {
                    // The inner using closes the CryptoStream, which writes the final padded
                    // block; reading the MemoryStream before that would lose it. Empty text still
                    // produces one full padding block.
                    using (var cryptoStream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
                    {
                        var plainBytes = Encoding.UTF8.GetBytes(plainText);
                        cryptoStream.Write(plainBytes, 0, plainBytes.Length);
                    }

                    cipherBytes = stream.ToArray();
                }

                var result = new byte[SALT_SIZE + IV_SIZE + cipherBytes.Length + MAC_SIZE];
                Buffer.BlockCopy(salt, 0, result, 0, SALT_SIZE);
                Buffer.BlockCopy(aes.IV, 0, result, SALT_SIZE, IV_SIZE);
                Buffer.BlockCopy(cipherBytes, 0, result, SALT_SIZE + IV_SIZE, cipherBytes.Length);

                // The MAC covers salt, IV and cipher text, so a change to any of them makes
                // Decrypt fail.
                var mac = ComputeMac(macKey, result, SALT_SIZE + IV_SIZE + cipherBytes.Length);
                Buffer.BlockCopy(mac, 0, result, SALT_SIZE + IV_SIZE + cipherBytes.Length, MAC_SIZE);

                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Throws CryptographicException when the text was not made by Encrypt with the same key,
        /// and FormatException when it is not Base64.
        /// </summary>
        public static string Decrypt(string encryptedText, string key)
        {
            if (encryptedText == null)
            {
                throw new ArgumentNullException(nameof(encryptedText));
            }

            var data = Convert.FromBase64String(encryptedText);
            var cipherLength = data.Length - SALT_SIZE - IV_SIZE - MAC_SIZE;
            // Data of 64 bytes or fewer has no room for cipher text, while real output always
            // carries at least 16 bytes of it.
            if (cipherLength <= 0)
            {
                throw new CryptographicException("The encrypted value is too short.");
            }

            var salt = new byte[SALT_SIZE];
            Buffer.BlockCopy(data, 0, salt, 0, SALT_SIZE);

            DeriveKeys(key, salt, out var encryptionKey, out var macKey);

            var expectedMac = ComputeMac(macKey, data, SALT_SIZE + IV_SIZE + cipherLength);
            // The check runs before decrypting, so a wrong key or altered data stops here instead
            // of failing on padding or producing garbage text.
            if (!AreEqual(expectedMac, data, SALT_SIZE + IV_SIZE + cipherLength))
            {
                throw new CryptographicException("The encrypted value does not match the key.");
            }

            var iv = new byte[IV_SIZE];
            Buffer.BlockCopy(data, SALT_SIZE, iv, 0, IV_SIZE);

            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = encryptionKey;
                aes.IV = iv;

                using (var decryptor = aes.CreateDecryptor())
                {
                    var plainBytes = decryptor.TransformFinalBlock(data, SALT_SIZE + IV_SIZE, cipherLength);
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
        }

        private static void DeriveKeys(string key, byte[] salt, out byte[] encryptionKey, out byte[] macKey)
        {
            using (var deriveBytes = new Rfc2898DeriveBytes(key ?? string.Empty, salt, ITERATIONS))
            {
                // The two successive GetBytes calls return consecutive bytes of one stream: the
                // first 32 form the AES-256 key and the next 32 the HMAC key. Swapping the order
                // would make every stored value fail.
                encryptionKey = deriveBytes.GetBytes(KEY_SIZE);
                macKey = deriveBytes.GetBytes(MAC_SIZE);
            }
        }

        private static byte[] ComputeMac(byte[] macKey, byte[] data, int length)
        {
            using (var hmac = new HMACSHA256(macKey))
            {
                return hmac.ComputeHash(data, 0, length);
            }
        }

        /// <summary>
        /// Compares every byte so the time taken does not tell where a mismatch is.
        /// </summary>
        private static bool AreEqual(byte[] mac, byte[] data, int offset)
        {
            var difference = 0;
            for (var i = 0; i < MAC_SIZE; i++)
            {
                // OR-ing each XOR keeps any differing bit, so difference stays zero only when all
                // 32 bytes match.
                difference |= mac[i] ^ data[offset + i];
            }

            return difference == 0;
        }
    }
}
