/*
 * Produces random nonce strings and uppercase hexadecimal digests of UTF-8 text for any
 * HashAlgorithm type.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Dralevik.Mobile.Helpers
{
    public static class CryptoHelper
    {
        public static string GenerateNonce(int length)
        {
            var byteArray = new byte[length];
            var csp = new RNGCryptoServiceProvider();
            csp.GetNonZeroBytes(byteArray);
            var base64 = Convert.ToBase64String(byteArray);
            // Base64 of n bytes is 4*ceil(n/3) characters, never fewer than n, so the substring
            // always fits; for example, 16 bytes give 24 characters, which are cut to 16.
            return base64.Substring(0, length);
        }

        public static string GetHash<HAType>(string input)
            where HAType : HashAlgorithm
        {
            var bytes = Encoding.UTF8.GetBytes(input);
            // Calls HAType's public static parameterless Create through reflection; for example,
            // SHA256 gives a 32-byte hash, which becomes 64 hex characters.
            var hashAlgorithm = typeof(HAType).GetMethod("Create", new Type[] { }).Invoke(null, null) as HAType;
            var hash = hashAlgorithm.ComputeHash(bytes);

            return ConvertBytesToString(hash);
        }

        private static string ConvertBytesToString(byte[] bytes)
        {
            var builder = new StringBuilder();
            foreach (var b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }

            return builder.ToString();
        }
    }
}
