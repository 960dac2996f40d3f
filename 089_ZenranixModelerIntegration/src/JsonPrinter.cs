/*
 * Renders a JsonElement tree as text in two ways. GetDebuggerPrint writes one tab-indented line
 * per element with its type, name, path, exposed name, nillable flag and occurrence, and recurses
 * into its children. GetFormattedPrint rebuilds JSON through a JsonTextWriter from each element's
 * LocalName and, for values, the raw OriginalValue. Both trim the result.
 */
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Integration
{
	public static class JsonPrinter
	{
		public static string GetDebuggerPrint(this IJsonElement jsonElement)
		{
			var sb = new StringBuilder();
			// Starts at level 0; the Trim drops the final newline.
			GetDebuggerPrint(jsonElement, sb, 0);
			return sb.ToString().Trim();
		}

		private static void GetDebuggerPrint(this IJsonElement jsonElement, StringBuilder sb, int level)
		{
			PrintTabs(sb, level);

			sb.Append($"ElementType={jsonElement.ElementType}");
			sb.Append($", Name={jsonElement.LocalName}");
			// Only values carry an original value and primitive type worth printing.
			if (jsonElement.ElementType == ElementType.Value)
			{
				sb.Append($", OriginalValue={jsonElement.OriginalValue}");
				sb.Append($", PrimitiveType={jsonElement.PrimitiveType}");
			}

			sb.Append($", Path={jsonElement.Path.DebuggerDisplay}");
			if (!string.IsNullOrEmpty(jsonElement.ExposedName))
			{
				sb.Append($", ExposedName={jsonElement.ExposedName}");
			}

			sb.Append($", Nillable={jsonElement.Nillable}");
			sb.Append($", Occurence={jsonElement.Occurrence}");
			sb.AppendLine();

			foreach (var child in jsonElement.CachedChildren.OfType<IJsonElement>())
			{
				GetDebuggerPrint(child, sb, level + 1);
			}
		}

		private static void GetFormattedPrint(this IJsonElement jsonElement, JsonTextWriter writer)
		{
			var name = jsonElement.LocalName;
			// Maps the "(Empty)" placeholder back to the empty property name it stands for.
			if (name == JsonElementFactory.EMPTY_NAME) name = string.Empty;

			// Value is always an end node
			if (jsonElement.ElementType == ElementType.Value)
			{
				// Values under a wrapper are array items, so they get no property name.
				if (name != null && jsonElement.ParentElement.ElementType != ElementType.Wrapper)
				{
					writer.WritePropertyName(name);
				}

				// OriginalValue already holds JSON literal text (quoted strings, numbers, null),
				// so it is written raw.
				writer.WriteRawValue(jsonElement.OriginalValue);
				return;
			}

			// Objects and arrays are named only under a non-array JSON parent; the root has no
			// parent and stays unnamed. An element that is neither object nor array writes no
			// brackets, only its children.
			if (jsonElement.ParentElement is IJsonElement { IsArray: false } && name != null)
			{
				writer.WritePropertyName(name);
			}

			if (jsonElement.ElementType == ElementType.Object)
			{
				writer.WriteStartObject();
			}

			if (jsonElement.IsArray)
			{
				writer.WriteStartArray();
			}

			// Only array and object can point to other parent elements
			foreach (var child in jsonElement.CachedChildren.OfType<IJsonElement>())
			{
				GetFormattedPrint(child, writer);
			}

			if (jsonElement.ElementType == ElementType.Object)
			{
				writer.WriteEndObject();
			}

			if (jsonElement.IsArray)
			{
				writer.WriteEndArray();
			}
		}

		private static void PrintTabs(StringBuilder sb, int level, bool formatted = false)
		{
			for (var i = 0; i < level; i++)
			{
				// One tab per level unless formatted, which uses three spaces.
				sb.Append(formatted ? "   " : "\t");
			}
		}

		public static string GetFormattedPrint(this IJsonElement jsonElement)
		{
			var sb = new StringBuilder();
			// Indents by four spaces; EscapeNonAscii affects text the writer encodes itself, such
			// as property names, not raw values.
			var writer = new JsonTextWriter(new StringWriter(sb))
			{
				StringEscapeHandling = StringEscapeHandling.EscapeNonAscii,
				Formatting = Formatting.Indented,
				Indentation = 4,
				IndentChar = ' ',
			};

			GetFormattedPrint(jsonElement, writer);
			return sb.ToString().Trim();
		}
	}
}
