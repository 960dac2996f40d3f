/*
 * Helpers for stored unit contents: reading a BSON document into a JObject from bytes or a stream,
 * hashing contents bytes with SHA-256 into Base64 text, and turning a BSON binary value into a
 * Guid.
 */
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Guid = System.Guid;

namespace Zenranix.Modeler.Storage;

public static class ContentsUtil
{
	public static JObject ParseBson(byte[] bson)
	{
		using var stream = new MemoryStream(bson);
		return ParseBson(stream);
	}

	public static JObject ParseBson(Stream stream)
	{
		// False reads the root as a document rather than an array, and dates come back as UTC.
		using var reader = new BsonDataReader(stream, false, System.DateTimeKind.Utc);
		// Disable object nesting limits
		reader.MaxDepth = null;
		return JObject.Load(reader);
	}

	public static string GetContentsHash(byte[] contentsBytes)
	{
		var sha = SHA256.Create();
		return System.Convert.ToBase64String(sha.ComputeHash(contentsBytes));
	}

	public static Guid GetGuidFromBson(JToken token)
	{
		var value = ((JValue)token).Value;
		// The token must wrap a 16-byte array; the Guid constructor throws for any other length.
		return new Guid((byte[])value);
	}
}
