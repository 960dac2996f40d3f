using System;
using System.Security.Cryptography;
using System.Text;

namespace Zenranix.Modeler.Storage
{
	/// <summary>
	/// Makes deterministic IDs: the same base ID and name always give the same Guid (a name-based,
	/// version 5 UUID with the base ID as its namespace), so conversions that add objects give them
	/// the same ID on every machine.
	/// </summary>
	public static class GuidUtil
	{
		public static Guid Create(Guid baseId, string name)
		{
			var namespaceBytes = baseId.ToByteArray();
			SwapByteOrder(namespaceBytes);
			var nameBytes = Encoding.UTF8.GetBytes(name ?? "");

			byte[] hash;
			using (var sha1 = SHA1.Create())
			{
				sha1.TransformBlock(namespaceBytes, 0, namespaceBytes.Length, null, 0);
				sha1.TransformFinalBlock(nameBytes, 0, nameBytes.Length);
				hash = sha1.Hash;
			}

			var result = new byte[16];
			Array.Copy(hash, 0, result, 0, 16);
			result[6] = (byte)((result[6] & 0x0F) | (5 << 4));
			result[8] = (byte)((result[8] & 0x3F) | 0x80);
			SwapByteOrder(result);
			return new Guid(result);
		}

		// Guid.ToByteArray keeps the first three fields little-endian; UUIDs are hashed in network order.
		private static void SwapByteOrder(byte[] guid)
		{
			Swap(guid, 0, 3);
			Swap(guid, 1, 2);
			Swap(guid, 4, 5);
			Swap(guid, 6, 7);
		}

		private static void Swap(byte[] bytes, int a, int b)
		{
			var t = bytes[a];
			bytes[a] = bytes[b];
			bytes[b] = t;
		}
	}
}
