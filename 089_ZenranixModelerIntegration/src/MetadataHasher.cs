/*
 * Builds one SHA-256 fingerprint for a metadata document and its includes: each text becomes
 * lowercase hex of its UTF-8 hash, the distinct hashes are sorted, concatenated and hashed again.
 * Include order therefore does not change the result, and identical texts count once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Zenranix.Modeler.Integration.DataContract.Parsers;

namespace Zenranix.Modeler.Integration
{
    public class MetadataHasher
    {
        public static string From(string metadata, IEnumerable<IMetadataReference> includes)
        {
            HashSet<string> hashes = new() { Hash(metadata) };
            // Walks the whole reference tree, but a reference whose content hash is already in the
            // set is not descended into.
            CollectAllHashes(includes, hashes);
            return CombineHashes(hashes);
        }

        public static string From(string metadata, IEnumerable<string> includes)
        {
            return CombineHashes(new [] { metadata }
                .Concat(includes)
                .Select(Hash)
                .ToHashSet());
        }

        private static string CombineHashes(HashSet<string> hashes)
        {
            // Sorting makes the result independent of input order; hashes {b…, a…} are joined as
            // a…b… before the final hash.
            return Hash(string.Concat(hashes.OrderBy(hash => hash)));
        }

        private static void CollectAllHashes(IEnumerable<IMetadataReference> references, ISet<string> resultHashes)
        {
            foreach (var _ in references
                         .Select(r => (r, Hash(r.Content)))
                         .Where(item => resultHashes.Add(item.Item2)))
            {
                CollectAllHashes(_.r.References, resultHashes);
            }
        }

        private static string Hash(string input)
        {
            using SHA256 sha256 = SHA256.Create();
            return string.Concat(sha256.ComputeHash(Encoding.UTF8.GetBytes(input))
                .Select(hashByte => hashByte.ToString("x2")));
        }
    }
}
