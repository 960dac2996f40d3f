/*
 * Produces a prefixed Base64 SHA-256 digest of a string and combines integer hash codes. The
 * digest path joins salt and text bytes, hashes them, then appends the same salt to the digest
 * before encoding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Zenranix.Modeler.Utility;

public static class HashUtil
{
    public static string CreateSHA256Hash(string plainText)
    {
        var hash = SHA256.Create();
        var salt = new byte[0];
        // The salt has zero length, so the digest covers only the UTF-8 bytes of the text, and the
        // result is {SHA256} plus 44 Base64 characters for the 32-byte hash.
        var result = CreateHash(hash, plainText, salt);
        return "{SHA256}" + result;
    }

    private static string CreateHash(HashAlgorithm hash, string plainText, byte[] salt)
    {
        var hashBytes = ComputeHash(hash, plainText, salt);
        var hashBytesWithSalt = AppendSaltToHash(salt, hashBytes);
        return Convert.ToBase64String(hashBytesWithSalt);
    }

    private static byte[] ComputeHash(HashAlgorithm hash, string plainText, byte[] salt)
    {
        var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
        var passwordAndSaltBytes = new byte[salt.Length + plainTextBytes.Length];
        Array.Copy(salt, passwordAndSaltBytes, salt.Length);
        Array.Copy(plainTextBytes, 0, passwordAndSaltBytes, salt.Length, plainTextBytes.Length);
        return hash.ComputeHash(passwordAndSaltBytes);
    }

    private static byte[] AppendSaltToHash(byte[] salt, byte[] hashBytes)
    {
        var bytesAppendedWithSalt = new byte[hashBytes.Length + salt.Length];
        Array.Copy(hashBytes, bytesAppendedWithSalt, hashBytes.Length);
        Array.Copy(salt, 0, bytesAppendedWithSalt, hashBytes.Length, salt.Length);
        return bytesAppendedWithSalt;
    }

    /// <summary>
    /// Combines multiple hash codes into a single hash code
    /// </summary>
    /// <param name="hashCodes">The hash codes to combine</param>
    /// <returns>Combined hash code value</returns>
    public static int Combine(params int[] hashCodes)
    {
        var combinedHash = 0;
        foreach (var hashCode in hashCodes)
        {
            // * binds tighter than ^, so each step is (combined * 397) ^ next. Combine(1, 2) gives
            // 1 and then 397 ^ 2 = 399, while Combine(2, 1) gives 795, so order matters; no
            // arguments gives 0.
            combinedHash = combinedHash * 397 ^ hashCode;
        }

        return combinedHash;
    }
}
