using System.Collections.Generic;
using System.IO;
using System.Linq;
using CycloneDX.Models;
using static CycloneDX.Models.Hash;

namespace Zenranix.Governance.CycloneDX;

/// <summary>
/// File hashes in the form a bill of materials holds them (lower-case hexadecimal).
/// </summary>
public static class Checksum
{
    /// <summary>
    /// One hash per algorithm this runtime can compute (MD5 and the SHA-1/SHA-2 family); others are
    /// left out. A missing file throws FileNotFoundException.
    /// </summary>
    public static List<Hash> GetFileHashes(IEnumerable<HashAlgorithm> algorithms, string filePath)
    {
        var bytes = File.ReadAllBytes(filePath);
        var hashes = new List<Hash>();
        foreach (var algorithm in algorithms.Distinct())
        {
            using var hasher = CreateHasher(algorithm);
            if (hasher == null)
            {
                continue;
            }

            var content = string.Concat(hasher.ComputeHash(bytes).Select(b => b.ToString("x2")));
            hashes.Add(new Hash { Alg = algorithm, Content = content });
        }

        return hashes;
    }

    private static System.Security.Cryptography.HashAlgorithm? CreateHasher(HashAlgorithm algorithm) => algorithm switch
    {
        HashAlgorithm.MD5 => System.Security.Cryptography.MD5.Create(),
        HashAlgorithm.SHA_1 => System.Security.Cryptography.SHA1.Create(),
        HashAlgorithm.SHA_256 => System.Security.Cryptography.SHA256.Create(),
        HashAlgorithm.SHA_384 => System.Security.Cryptography.SHA384.Create(),
        HashAlgorithm.SHA_512 => System.Security.Cryptography.SHA512.Create(),
        _ => null,
    };
}
