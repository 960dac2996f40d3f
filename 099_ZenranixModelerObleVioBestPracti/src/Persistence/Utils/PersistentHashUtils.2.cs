/*
 * Derives a persistent string key from text by MD5-hashing its UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence.Utils;

public static class PersistentHashUtils
{
    public static string CreatePersistentHashCodeViaMD5(string input) {
        using var algorithm = MD5.Create();
        var hashBytes = Encoding.UTF8.GetBytes(input);
        // Uppercase hex with the dashes removed: 32 characters for the 16-byte digest.
        return BitConverter.ToString(algorithm.ComputeHash(hashBytes)).Replace("-", string.Empty);
    }
}
