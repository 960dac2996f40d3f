using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence.Utils;

public static class PersistentHashUtils
{
    public static string CreatePersistentHashCodeViaMD5(string? input)
    {
        string inputOrEmpty = input ?? string.Empty;
        // Each char becomes one byte. Convert.ToByte throws OverflowException for any char above
        // U+00FF.
        var hashCode = MD5.HashData(inputOrEmpty.Select(Convert.ToByte).ToArray());
        return hashCode.ToStringHex();
    }

    private static string ToStringHex(this byte[] buffer)
    {
        using var stream = new MemoryStream(buffer);
        using var reader = new BinaryReader(stream);
        string hex = string.Empty;
        // Bytes are written as uppercase hex without padding, e.g. 0x0A gives "A". Existing cache
        // file names depend on this format.
        hex = buffer.Aggregate(hex, (current, _) => current + reader.ReadByte().ToString("X"));
        return hex;
    }
}
