/*
 * Turns a JSON text into a tree of JsonElement nodes that describe its shape: objects, arrays,
 * wrappers around primitive array items, and typed values. ReadJsonString reads the first token,
 * and ReadJsonElement then recurses, sending each token to the object, array, primitive or
 * undefined reader. Each reader builds an original name, a path under its container, and an
 * exposed name, which is made unique through a name set shared across the document. Children are
 * merged through AddOrReplace, so repeated array items collapse into one structure, and a known or
 * bigger primitive type replaces an Unknown one. Any parse failure or trailing content gives null,
 * and TryReadJsonString turns that into a problem description.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Newtonsoft.Json;
using Enumerable = System.Linq.Enumerable;

namespace Zenranix.Modeler.Integration
{
	public static class JsonElementFactory
	{
		/// <summary>
		/// EMPTY_NAME stands in for an empty property name and is mapped back to "" by JsonPrinter;
		/// OBJECT_NAME and ARRAY_NAME equal what CreateOriginalName builds for nameless objects and
		/// arrays.
		/// </summary>
		public const string EMPTY_NAME = "(Empty)";
		public const string OBJECT_NAME = "(Object)";
		public const string ARRAY_NAME = "(Array)";

		/// <summary>
		/// Overload that drops the problem description; it returns true only when a root element
		/// was built.
		/// </summary>
		public static bool TryReadJsonString(string jsonString, out JsonElement element)
		{
			Common.ProblemDescription validationError;
			return TryReadJsonString(jsonString, out element, out validationError);
		}

		/// <summary>
		/// Overload for validation only; the parsed element is discarded.
		/// </summary>
		public static bool TryReadJsonString(
			string jsonString,
			out ProblemDescription validationError)
		{
			return TryReadJsonString(jsonString, out _, out validationError);
		}

		private static bool TryReadJsonString(
			string jsonString,
			out JsonElement element,
			out ProblemDescription validationError)
		{
			// The generic "not valid" problem is set up front and cleared only on success. A
			// CharacterNotSupportedException swaps in its own problem, and any other exception, or
			// a null result (e.g. whitespace input), keeps the generic one.
			validationError = Common.ProblemDescriptions.CE6533__JSON_SNIPPET_NOT_VALID;
			element = null;
			var isValid = false;
			try
			{
				element = ReadJsonString(jsonString);
				isValid = element != null;

				if (isValid)
				{
					validationError = null;
				}
			}
			catch (CharacterNotSupportedException e)
			{
				validationError = e.ProblemDescription;
			}
			catch (Exception)
			{
				// ignore
			}

			return isValid;
		}

		/// <summary>
		/// Returns null for blank text, for a top-level primitive (ReadJsonElement yields null
		/// without a container), for malformed JSON, and when anything other than end of input
		/// follows the root value.
		/// </summary>
		public static JsonElement ReadJsonString(string jsonString)
		{
			if (string.IsNullOrWhiteSpace(jsonString))
			{
				return null;
			}

			try
			{
				// A single set for the whole document keeps the exposed names of objects, arrays
				// and wrappers unique across the tree. ReadJsonArray swaps in a fresh set for
				// items after the first.
				var names = new HashSet<string>();

				// Floats arrive as decimal, so they match the decimal case in ReadJsonPrimitive
				// and keep their digits.
				var reader = new JsonTextReader(new StringReader(jsonString))
				{
					FloatParseHandling = FloatParseHandling.Decimal
				};

				// Positions the reader on the first token, because ReadJsonElement expects the
				// current token to be the start of the value.
				reader.Read();
				var root = ReadJsonElement(reader, null, "Root", names);

				// The object and array readers return while sitting on their closing token, so one
				// more Read must reach None for the text to count as a single value.
				reader.Read();
				if (reader.TokenType == JsonToken.None)
				{
					return root;
				}
			}
			catch (JsonReaderException)
			{
				//ignore
			}

			return null;
		}

		/// <summary>
		/// Reads the JSON value at the current token of the reader into an element.
		/// </summary>
		/// <param name="reader">
		/// JSON reader
		/// </param>
		/// <param name="container">
		/// Json element container, should be null for first call, will be initialized automatically during recursion
		/// </param>
		/// <param name="name">
		/// Field name of the element
		/// </param>
		private static JsonElement ReadJsonElement(JsonTextReader reader, IJsonElement container, string name, ISet<string> names)
		{
			// Primitive tokens are accepted only inside a container. Inside an array each one is
			// wrapped; inside an object it becomes a named value. Any other token goes to
			// ReadUndefinedJson, which reads no further tokens.
			switch (reader.TokenType)
			{
				case JsonToken.StartObject:
					return ReadJsonObject(reader, container, name, names);
				case JsonToken.StartArray:
					return ReadJsonArray(reader, container, name, names);
				case JsonToken.Boolean:
				case JsonToken.Date:
				case JsonToken.Float:
				case JsonToken.Integer:
				case JsonToken.String:
				case JsonToken.Null:
				{
					if (container == null)
					{
						return null;
					}

					if (!container.IsArray)
					{
						return ReadJsonPrimitive(reader, container, name, name, names);
					}

					return ReadJsonPrimitiveArrayItem(reader, container, name, names);
				}
				default:
					return ReadUndefinedJson(container, name, names);
			}
		}

		private static JsonElement ReadUndefinedJson(IElement container, string name, ISet<string> names)
		{
			// Only the name and path are set; every other property keeps the JsonElement default.
			var originalName = CreateOriginalName(name, container, ElementType.Undefined);
			var path = CreateJsonElementPath(container, originalName);
			var exposedName = CreateExposedName(
				container,
				name,
				ElementType.Undefined,
				names);
			return new JsonElement(container)
			{
				ExposedName = exposedName,
				Path = path,
			};
		}

		private static JsonElement ReadJsonObject(
			JsonTextReader reader,
			IJsonElement container,
			string name,
			ISet<string> names)
		{
			// Gives the property name, "(Empty)" for an empty one, or "(Object)" at the root or as
			// an array item, where there is no name.
			var originalName = CreateOriginalName(name, container, ElementType.Object);
			var currentPath = CreateJsonElementPath(container, originalName);

			var exposedName = CreateExposedName(
				container,
				name,
				ElementType.Object,
				names);

			// The root object is required while nested ones are optional. An object inside an
			// array may repeat (-1); otherwise it occurs at most once.
			int minOccurs = container == null ? 1 : 0;
			int maxOccurs = container != null && container.IsArray ? -1 : 1;
			// Reuses a child that already has this path, so the second and later objects of one
			// array merge their properties into the first object's element. The caller adds the
			// result to the container.
			var currentContainer = FindOrCreateChild(
				container,
				currentPath,
				exposedName,
				ElementType.Object,
				minOccurs,
				maxOccurs);

			// Property names are consumed until EndObject. A null child from a failed or undefined
			// property aborts with null, and that null propagates up to the root.
			while (reader.Read())
			{
				switch (reader.TokenType)
				{
					case JsonToken.PropertyName:
						var child = ReadJsonProperty(reader, currentContainer, names);
						if (child == null)
						{
							return null;
						}

						currentContainer.AddOrReplace(child);
						break;
					case JsonToken.EndObject:
						return currentContainer;
				}
			}

			// Reached only if input ends before the closing brace.
			return null;
		}

		private static JsonElement ReadJsonProperty(
			JsonTextReader reader,
			IJsonElement container,
			ISet<string> names)
		{
			// On a PropertyName token Value holds the name; the next Read moves to that property's
			// value.
			var fieldName = (string) reader.Value;

			try
			{
				reader.Read();
			}
			catch (FormatException)
			{
				// An exception could be thrown if
				// JSON parameter name and value are not unique
				return null;
			}

			// An undefined value makes the whole read fail.
			if (reader.TokenType == JsonToken.Undefined)
			{
				return null;
			}

			// The property name becomes the element name, so primitives here turn into named
			// values under this object.
			return ReadJsonElement(reader, container, fieldName, names);
		}

		private static JsonElement ReadJsonArray(
			JsonTextReader reader,
			IJsonElement container,
			string name,
			ISet<string> names)
		{
			// Nameless arrays (root or nested in an array) get "(Array)" as original name.
			var originalName = CreateOriginalName(name, container, ElementType.Array);
			var currentPath = CreateJsonElementPath(container, originalName);

			var exposedName = CreateExposedName(
				container,
				name,
				ElementType.Array,
				names);

			var minOccurs = container == null ? 1 : 0;
			var maxOccurs = container != null && container.IsArray ? -1 : 1;

			var currentContainer =
				FindOrCreateChild(
					container,
					currentPath,
					exposedName,
					ElementType.Array,
					minOccurs,
					maxOccurs);

			// Items are read with a null name, so their exposed names derive from this array's
			// name, and primitive items get wrappers.
			while (reader.Read())
			{
				if (reader.TokenType == JsonToken.EndArray)
				{
					// After the closing bracket, flag arrays whose kept primitive items differ in
					// type.
					ValidateMixedPrimitives(currentContainer);
					return currentContainer;
				}

				// Once the array has children, later items get a throwaway name set, so re-reading
				// the same item shape claims no further names in the shared set; names chosen for
				// those items are unique only within that set.
				var item = ReadJsonElement(
					reader,
					currentContainer,
					null,
					currentContainer.CachedChildren.Any()
						? new HashSet<string>()
						: names);

				if (item == null)
				{
					return null;
				}

				currentContainer.AddOrReplace(item);
			}

			// Input ended without a closing bracket.
			return null;
		}

		/// <remarks>
		/// Make sure to generate a warning from JSON element
		/// Can be removed if we support mixed primitive types in the future.
		/// </remarks>
		private static void ValidateMixedPrimitives(Element array)
		{
			PrimitiveType GetPrimitiveType(IElement wrapper)
			{
				return wrapper.CachedChildren.First().PrimitiveType;
			}

			// Only wrappers (primitive items) are checked, each by the primitive type of its
			// single value. Example: [1, "a"] keeps an Integer wrapper and a String wrapper,
			// giving a count of 2 and the message; [1, 2] merges into one wrapper, giving a count
			// of 1.
			var unseeded = array.CachedChildren
				.Where(child => child.ElementType == ElementType.Wrapper);
			var allPrimitiveTypes = unseeded.Select(GetPrimitiveType);
			var distinctPrimitiveTypeCount = allPrimitiveTypes.Distinct().Count();
			if (distinctPrimitiveTypeCount > 1)
			{
				array.ErrorMessage = "Array of mixed primitive types is not supported.";
			}
		}

		/// <summary>
		/// Reads an individual primitive (that is an item of an array), wraps it in an element, and returns the wrapper.
		/// </summary>
		private static JsonElement ReadJsonPrimitiveArrayItem(
			JsonReader reader,
			IElement container,
			string name,
			ISet<string> names)
		{
			// With a null name the wrapper gets "(Wrapper)" as original name and an exposed name
			// singularized from the array. Wrappers may always repeat.
			var originalName = CreateOriginalName(name, container, ElementType.Wrapper);
			var currentPath = CreateJsonElementPath(container, originalName);
			var exposedName = CreateExposedName(
				container,
				name,
				ElementType.Wrapper,
				names);
			var minOccurs = container == null ? 1 : 0;
			var wrapper = CreateChild(container, currentPath, exposedName, ElementType.Wrapper, minOccurs, -1);
			// The value is created under the wrapper with a null name, so its original name is
			// "(Value)" and its exposed name "Value".
			var innerContainer = ReadJsonPrimitive(reader, wrapper, name, name, names);
			wrapper.AddOrReplace(innerContainer);

			return wrapper;
		}

		private static JsonElement ReadJsonPrimitive(
			JsonReader reader,
			IElement container,
			string name,
			string proposedExposedName,
			ISet<string> names)
		{
			// Serializing a string yields a quoted, escaped JSON literal, e.g. abc becomes "abc"
			// with the quotes, so OriginalValue is always valid JSON text.
			string EscapeJson(object content)
			{
				return JsonConvert.SerializeObject(content);
			}

			var originalName = CreateOriginalName(name, container, ElementType.Value);
			var path = CreateJsonElementPath(container, originalName);
			var exposedName = CreateExposedName(
				container,
				proposedExposedName,
				ElementType.Value,
				names);
			// Values directly under the root would be required, but the root is never a value, so
			// values here are optional.
			var minOccurs = container == null ? 1 : 0;

			// Same as CreateJsonPrimitive but with String type and MaxLength 0.
			JsonElement CreateJsonString(string originalValue)
			{
				return new JsonElement(container)
				{
					ExposedName = exposedName,
					Path = path,
					PrimitiveType = PrimitiveType.String,
					MaxLength = 0,
					MinOccurs = minOccurs,
					MaxOccurs = 1,
					Nillable = true,
					OriginalValue = originalValue,
				};
			}

			JsonElement CreateJsonPrimitive(PrimitiveType primitiveType, string originalValue)
			{
				return new JsonElement(container)
				{
					ExposedName = exposedName,
					Path = path,
					PrimitiveType = primitiveType,
					MinOccurs = minOccurs,
					MaxOccurs = 1,
					Nillable = true,
					OriginalValue = originalValue,
				};
			}

			// Uses the "o" round-trip format with invariant culture, wrapped in quotes so it stays
			// a JSON string literal.
			JsonElement CreateJsonDateTime(DateTime r) => CreateJsonPrimitive(PrimitiveType.DateTime, $"\"{r.ToString("o", CultureInfo.InvariantCulture)}\"");

			// Each case checks that ValueType agrees with the boxed value. A mismatch, a JSON null
			// (Value is null), or any other type yields Unknown with literal null, which
			// AddOrReplace later lets a typed sibling replace.
			switch (reader.Value)
			{
				case string stringValue:
				{
					if (reader.ValueType != typeof(string))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					// Only strings that pass TryParseDateTime become DateTime; all others stay
					// strings.
					var jsonElement = TryParseDateTime(stringValue, out var parsedDateTime)
						? CreateJsonDateTime(parsedDateTime)
						: CreateJsonString(EscapeJson(stringValue));

					return jsonElement;
				}
				case long longValue:
				{
					if (reader.ValueType != typeof(long))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					// Values that also fit in an int are typed Integer and larger ones Long, e.g.
					// 2147483648 is Long.
					PrimitiveType primitiveType = int.TryParse(longValue.ToString(), out _)
						? PrimitiveType.Integer
						: PrimitiveType.Long;

					return CreateJsonPrimitive(primitiveType, longValue.ToString(CultureInfo.InvariantCulture));
				}
				case decimal decimalValue:
				{
					if (reader.ValueType != typeof(decimal))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					var jsonElement = CreateJsonPrimitive(PrimitiveType.Decimal, decimalValue.ToString(CultureInfo.InvariantCulture));
					return jsonElement;
				}
				// Newtonsoft yields BigInteger for integers beyond the long range; these are typed
				// Decimal and keep their full digits.
				case BigInteger decimalValue:
				{
					if (reader.ValueType != typeof(BigInteger))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					var jsonElement = CreateJsonPrimitive(PrimitiveType.Decimal, decimalValue.ToString(CultureInfo.InvariantCulture));
					return jsonElement;
				}
				case bool boolValue:
				{
					if (reader.ValueType != typeof(bool))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					var jsonElement = CreateJsonPrimitive(PrimitiveType.Boolean, boolValue ? "true" : "false");
					return jsonElement;
				}
				case DateTime dateTimeValue:
				{
					if (reader.ValueType != typeof(DateTime))
						return CreateJsonPrimitive(PrimitiveType.Unknown, "null");

					var jsonElement = CreateJsonDateTime(dateTimeValue);
					return jsonElement;
				}
				default:
				{
					return CreateJsonPrimitive(PrimitiveType.Unknown, "null");
				}
			}
		}

		private static string CreateOriginalName(string name, IElement container, ElementType elementType)
		{
			// A name is kept only when there is both a name and a container. Otherwise the type in
			// brackets is used: the root object is "(Object)" even though "Root" is passed.
			return name != null && container != null
				? name == string.Empty ? EMPTY_NAME : name
				: $"({elementType})";
		}

		private static IElementPath CreateJsonElementPath(IElement container, string name)
		{
			// Appends this name step to the container's path; the root starts a new one-step path.
			var path = container?.Path.AddNameStep(name);
			// If no container create a new content path structure consisting of one name step, i.e. json
			path ??= new ElementPath().AddNameStep(name);

			return path;
		}

		private static string CreateExposedName(
			IElement container,
			string name,
			ElementType elementType,
			ISet<string> names)
		{
			// Yields None when the container has no parent (so items of the root array use fixed
			// names) and for an array nested directly in an array. Otherwise it returns the
			// singular of the container's exposed name; if Singularize leaves a name N unchanged,
			// the result is NItem.
			Option<string> SingularizeFromParentName()
			{
				bool hasNoParent = container?.ParentElement == null;
				bool parentHasSingularizableArray =
					container?.ElementType == ElementType.Array && container.ParentElement?.ElementType == ElementType.Array;
				if (hasNoParent || parentHasSingularizableArray)
				{
					return Option.None;
				}

				string singularizedParentName = Zenranix.Modeler.Utility.StringUtil.Singularize(container!.ExposedName);

				// no singularization possible, so add a suffix to differ from the parent name
				return singularizedParentName == container.ExposedName
					? singularizedParentName + "Item"
					: singularizedParentName;
			}

			string GetAndAddUniqueName(string proposedName)
			{
				// The chosen name is recorded, so no later element in this set can get it.
				var uniqueName = NameUtil.GetValidUniqueName(proposedName, names);
				names.Add(uniqueName);
				return uniqueName;
			}

			// First determine a base name that is valid C# and not empty
			var proposedName = elementType switch
			{
				ElementType.Undefined =>
					string.IsNullOrWhiteSpace(name) ? "Unknown" : name,
				ElementType.Object =>
					string.IsNullOrWhiteSpace(name) ? SingularizeFromParentName().ValueOrElse(() => "JsonObject") : name,
				ElementType.Wrapper => // singular wrapper for arrays uses singular of array name
					SingularizeFromParentName().ValueOrElse(() => "Wrapper"),
				ElementType.Array =>
					string.IsNullOrWhiteSpace(name) ? SingularizeFromParentName().ValueOrElse(() => "JsonArray") : name,
				ElementType.Value =>
					string.IsNullOrWhiteSpace(name)
						? container is { ElementType: ElementType.Wrapper }
							? "Value" // no name in array 
							: "Empty"
						: name,
				_ =>
					"_"
			};
			// Uniqueness is checked on the normalized form, after ReplaceInvalidChars and
			// UpperCaseFirst.
			var exposedName = proposedName.ReplaceInvalidChars(true).UpperCaseFirst();

			// values can have the same name (will be branded anyway when converted), other elements don't
			return elementType == ElementType.Value
				? exposedName
				: GetAndAddUniqueName(exposedName);
		}

		/// <summary>
		/// Merges a new child into the container. Wrappers in an array all share one path, so they
		/// are matched by the type of their value; other children are matched by full path. A match
		/// is replaced only when it is Unknown or the newcomer's type is bigger; otherwise the
		/// existing child stays.
		/// </summary>
		private static void AddOrReplace(this IElement container, IElement newElement)
		{
			// Example: [null, 5] first adds an Unknown wrapper, then the Integer wrapper matches
			// it and replaces it. For [5, null] the Unknown wrapper arrives when children already
			// exist and is dropped.
			if (container.ElementType == ElementType.Array && newElement.ElementType == ElementType.Wrapper)
			{
				// The new element is a wrapper around a primitive (that is, an array item)
				// Do not compare paths, but rather the structure of the element to avoid naming conflicts.
				if (!container.CachedChildren.Any() || !newElement.IsWrapperWithUnknownValueTypeChild())
				{
					if (container.CachedChildren.Where(child => child.ElementType == ElementType.Wrapper)
						.FirstOrNone(child => HasSameStructure(child) || child.IsWrapperWithUnknownValueTypeChild())
						.TryGetValue(out var currentElement))
					{
						if (IsUnknownValueType(currentElement) || currentElement.IsWrapperWithUnknownValueTypeChild() || newElement.HasBiggerTypeThan(currentElement))
							container.CachedChildren[container.CachedChildren.IndexOf(currentElement)] = newElement;
					}
					else
					{
						container.CachedChildren.Add(newElement);
					}
				}
			}
			else
			{
				var fullPath = newElement.Path.FullPath;
				// A wrapper child holding an Unknown value also matches, whatever its path.
				// Example: objects {"a": null} then {"a": 1} in one array let the Integer value
				// replace the Unknown one at the same path.
				if (container.CachedChildren.FirstOrNone(child => child.Path.FullPath == fullPath || child.IsWrapperWithUnknownValueTypeChild())
					.TryGetValue(out var currentElement))
				{
					if (IsUnknownValueType(currentElement) || currentElement.IsWrapperWithUnknownValueTypeChild() || newElement.HasBiggerTypeThan(currentElement))
						container.CachedChildren[container.CachedChildren.IndexOf(currentElement)] = newElement;
				}
				else
				{
					container.CachedChildren.Add(newElement);
				}
			}

			return;

			(PrimitiveType, ElementType) First(IElement wrapper) => wrapper.CachedChildren.Select(child => (child.PrimitiveType, child.ElementType)).First();

			bool HasSameStructure(IElement child)
			{
				var search = First(newElement);
				var given = First(child);
				return search.Item1 == given.Item1 && search.Item2 == given.Item2;
			}
		}

		/// <summary>
		/// Values compare primitive types, and a wrapper compares its children. Objects and arrays
		/// are never bigger, so they never replace a match.
		/// </summary>
		private static bool HasBiggerTypeThan(this IElement source, IElement target) =>
			source.ElementType switch
			{
				ElementType.Value => source.PrimitiveType.IsBiggerTypeThan(target.PrimitiveType),
				ElementType.Wrapper => source.CachedChildren.Any(x => x.HasBiggerTypeThan(target)),
				_ => false
			};

		/// <remarks>
		/// We only know the name of JSON fields at runtime if the user can provide a sample JSON file.
		/// However, even if we have a sample JSON file, we are not exactly sure what the type of a specific JSON attribute is.
		/// For example, in case of null or primitive empty arrays.
		/// We mark such ValueTypes as Unknown and fix them during the runtime.
		/// </remarks>
		private static bool IsUnknownValueType(this IElement element) =>
			element.ElementType == ElementType.Value && element.PrimitiveType == PrimitiveType.Unknown;

		/// <remarks>
		/// <see cref="IsUnknownValueType"/>
		/// This is a special case for nested null or empty arrays.
		/// </remarks>
		private static bool IsWrapperWithUnknownValueTypeChild(this IElement element)
		{
			if (element.ElementType != ElementType.Wrapper)
				return false;

			return element.CachedChildren.Any(child => child.IsUnknownValueType());
		}

		private static JsonElement FindOrCreateChild(
			[CanBeNull] IElement container,
			IElementPath path,
			string exposedName,
			ElementType elementType,
			int minOccurs,
			int maxOccurs)
		{
			// An Unknown value at the same path is not reused as a container, so a real object or
			// array read later gets a new element. With no container (root) a new element is
			// always made.
			var existingElement = container?.CachedChildren
				.OfType<JsonElement>()
				.FirstOrDefault(child => child.Path.FullPath == path.FullPath && !child.IsUnknownValueType());

			return existingElement ?? CreateChild(container, path, exposedName, elementType, minOccurs, maxOccurs);
		}

		private static JsonElement CreateChild(
			[CanBeNull] IElement container,
			IElementPath path,
			string exposedName,
			ElementType elementType,
			int minOccurs,
			int maxOccurs)
		{
			// The element is parented to the container but not added to its children; callers do
			// that through AddOrReplace.
			return new JsonElement(container)
			{
				ExposedName = exposedName,
				Path = path,
				ElementType = elementType,
				MinOccurs = minOccurs,
				MaxOccurs = maxOccurs,
				Nillable = true,
			};
		}

		internal static bool TryParseDateTime(string value, out DateTime parsed)
		{
			parsed = default(DateTime);

			// The pattern requires date, T, time with seconds, 1 to 16 fractional digits and Z or
			// an offset, so text without fractional seconds or zone stays a string. The match is
			// unanchored, so DateTime.TryParse must still accept the whole text; RoundtripKind
			// keeps the Z or offset kind.
			return (value is not null)
				&& new Regex(@"\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2}\.\d{1,16}(?:Z|[+-]\d{2}:\d{2})").Match(value).Success
				&& DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out parsed);
		}
	}
}
