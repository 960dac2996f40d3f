/*
 * Produces a hex MD5 digest of a string that stays the same across runs, used to name per-project
 * cache files. A null input hashes the same as an empty string.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence.Utils;

public static class PersistentHashUtils
{
    public static string CreatePersistentHashCodeViaMD5(string? input)
    {
        string inputOrEmpty = input ?? string.Empty;
        // Each char becomes one byte. A string holding any char above U+00FF is hashed from its
        // UTF-8 bytes instead.
        var bytes = inputOrEmpty.All(c => c <= '\u00FF')
            ? inputOrEmpty.Select(Convert.ToByte).ToArray()
            : Encoding.UTF8.GetBytes(inputOrEmpty);
        var hashCode = MD5.HashData(bytes);
        return hashCode.ToStringHex();
    }

    private static string ToStringHex(this byte[] buffer)
    {
        using var stream = new MemoryStream(buffer);
        using var reader = new BinaryReader(stream);
        string hex = string.Empty;
        // "X" has no width, so 0x0A becomes "A" and 0xFF becomes "FF". The result can therefore be
        // shorter than 32 characters, and changing the format renames every cache file.
        hex = buffer.Aggregate(hex, (current, _) => current + reader.ReadByte().ToString("X"));
        return hex;
    }
}
