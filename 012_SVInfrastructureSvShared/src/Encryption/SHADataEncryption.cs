/*
 * Turns strings into Base64 digests: a PBKDF2-derived 32-byte key using HMAC-SHA512 or
 * HMAC-SHA256, an MD5 digest of text, and an HMAC-SHA512 of a payload under a key. All methods are
 * static and share no state, so the same inputs always give the same output.
 */
using Microsoft.AspNetCore.Cryptography.KeyDerivation;
using System;
using System.Security.Cryptography;
using System.Text;

namespace SVInfrastructure.SvShared.Encryption
{
    public class SHADataEncryption
    {
        /// <summary>
        /// 256 / 8 asks for 32 bytes, so the Base64 result is 44 characters; the salt string is
        /// first encoded as UTF-8 bytes.
        /// </summary>
        public static string GetHash512(string checkSum, string salt)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes(salt);

            return Convert.ToBase64String(
                    KeyDerivation.Pbkdf2(
                        checkSum,
                        saltBytes,
                        KeyDerivationPrf.HMACSHA512,
                        10000,
                        256 / 8));
        }
        /// <summary>
        /// Matches GetHash512 except for the PRF, so both give 44 characters but different values
        /// for the same input.
        /// </summary>
        public static string GetHash256(string checkSum, string salt)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes(salt);

            return Convert.ToBase64String(
                    KeyDerivation.Pbkdf2(
                        checkSum,
                        saltBytes,
                        KeyDerivationPrf.HMACSHA256,
                        10000,
                        256 / 8));
        }
        /// <summary>
        /// MD5 gives 16 bytes, so the result is 24 Base64 characters ending in "==".
        /// </summary>
        public static string GetCheckSum(string jsonData)
        {
            MD5 md5 = MD5.Create();
            return Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(jsonData)));
        }
        /// <summary>
        /// HMAC-SHA512 gives 64 bytes, so the result is 88 Base64 characters.
        /// </summary>
        public static string GenerateSimpleSecurityHash512(string key, string payload)
        {
            byte[] hashBytes = new byte[] { };
            using (HMACSHA512 hmac = new HMACSHA512(Encoding.UTF8.GetBytes(key)))
            {
                hashBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(payload));
            }
            return Convert.ToBase64String(hashBytes);
        }
    }
}
