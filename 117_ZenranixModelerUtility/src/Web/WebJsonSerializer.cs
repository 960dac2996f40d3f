/*
 * Wraps System.Text.Json so callers share one option set. The overloads with an optional options
 * parameter fall back to DefaultOptions when given null.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Utility.Web
{
	public static class WebJsonSerializer
	{
		/// <summary>
		/// The Web defaults give camelCase property names and case-insensitive reading. Nulls are
		/// left out when writing, dictionary keys are camelCased, and enums travel as camelCase
		/// strings while integer values are still allowed. For example, a property FirstName
		/// holding the enum value DarkRed writes as "firstName":"darkRed".
		/// </summary>
		public static readonly JsonSerializerOptions DefaultOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
		{
			DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
			DictionaryKeyPolicy = JsonNamingPolicy.CamelCase,
			Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true) }
		};

		public static string Serialize(object data, JsonSerializerOptions options = null)
		{
			return JsonSerializer.Serialize(data, options ?? DefaultOptions);
		}
		public static void Serialize(Utf8JsonWriter writer, object data, JsonSerializerOptions options = null)
		{
			JsonSerializer.Serialize(writer, data, options ?? DefaultOptions);
		}
		public static void Serialize(Stream jsonStream, object data, JsonSerializerOptions options = null)
		{
			JsonSerializer.Serialize(jsonStream, data, options ?? DefaultOptions);
		}
		public static Task SerializeAsync(Stream jsonStream, object data, CancellationToken token = default)
		{
			return SerializeAsync(jsonStream, data, DefaultOptions, token);
		}
		/// <summary>
		/// Options passed here are used as given; null means the library's own defaults, not
		/// DefaultOptions.
		/// </summary>
		public static Task SerializeAsync(Stream jsonStream, object data, JsonSerializerOptions options, CancellationToken token = default)
		{
			return JsonSerializer.SerializeAsync(jsonStream, data, options, token);
		}

		public static T Deserialize<T>(string json, JsonSerializerOptions options = null)
		{
			// The null-forgiving operator only silences the compiler: a JSON null still yields
			// null or default.
			return JsonSerializer.Deserialize<T>(json, options ?? DefaultOptions)!;
		}
		public static T Deserialize<T>(JsonObject json, JsonSerializerOptions options = null)
		{
			return JsonSerializer.Deserialize<T>(json, options ?? DefaultOptions)!;
		}
		public static T Deserialize<T>(Stream jsonStream, JsonSerializerOptions options = null)
		{
			return JsonSerializer.Deserialize<T>(jsonStream, options ?? DefaultOptions)!;
		}
		public static ValueTask<T> DeserializeAsync<T>(Stream jsonStream, CancellationToken token = default)
		{
			return DeserializeAsync<T>(jsonStream, DefaultOptions, token);
		}
		public static ValueTask<T> DeserializeAsync<T>(Stream jsonStream, JsonSerializerOptions options, CancellationToken token = default)
		{
			return JsonSerializer.DeserializeAsync<T>(jsonStream, options, token);
		}
	}
}
