/*
 * Computes one lowercase SHA-256 hex fingerprint for a metadata document and its includes. Each
 * document is hashed alone and duplicate hashes are dropped. The remaining hashes are sorted and
 * concatenated, and that string is hashed again, so include order does not change the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Integration.DataContract.Parsers;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public static class MetadataHasher
	{
		public static string From([NotNull] string metadata, [NotNull] IEnumerable<IMetadataReference> includes)
		{
			var hashes = new HashSet<string>
			{
				Hash(metadata)
			};

			CollectAllHashes(includes, hashes);

			return CombineHashes(hashes);
		}

		/// <summary>
		/// Unlike the reference overload, this one follows no nested references and hashes in
		/// parallel. Distinct removes repeated content before sorting.
		/// </summary>
		public static string From([NotNull] string metadata, [NotNull] IEnumerable<string> includes)
		{
			return CombineHashes(
				new[] { metadata }
					.Concat(includes)
					.AsParallel()
					.Select(Hash)
					.Distinct());
		}

		private static string CombineHashes(IEnumerable<string> hashes)
		{
			return Hash(String.Concat(hashes
				.OrderBy(hash => hash)
			));
		}

		/// <summary>
		/// Walks depth-first and descends into a reference's children only when its content hash is
		/// new to the set, so repeated or cyclic references stop the recursion.
		/// </summary>
		private static void CollectAllHashes(IEnumerable<IMetadataReference> references, ISet<string> resultHashes)
		{
			foreach (var item in references
				.Select(r => (r, Hash(r.Content)))
				.Where(item => resultHashes.Add(item.Item2)))
			{
				CollectAllHashes(item.Item1.References, resultHashes);
			}
		}

		/// <summary>
		/// Each byte becomes two lowercase hex digits, giving a 64-character string.
		/// </summary>
		private static string Hash(string input)
		{
			using var sha = new SHA256Managed();

			return String.Concat(
				sha.ComputeHash(Encoding.UTF8.GetBytes(input))
					.Select(hashByte => hashByte.ToString("x2"))
			);
		}
	}
}
