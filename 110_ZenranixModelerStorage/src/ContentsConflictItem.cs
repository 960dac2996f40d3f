/*
 * Records a conflict on one object ID as the pair of modifications made on the head side and on
 * the local side, with value equality over all three fields. It also converts lists of such
 * records to and from JSON text. ConvertToJson writes an object whose Conflicts array holds one
 * object per item, with ID, HeadModification and MineModification as strings, and ConvertFromJson
 * reads that same shape back. A null or empty list becomes an empty string, and an empty string
 * becomes an empty sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Storage;

public class ContentsConflictItem
{
	public ContentsConflictItem(Guid id, ModificationType headModification, ModificationType mineModification)
	{
		ID = id;
		HeadModification = headModification;
		MineModification = mineModification;
	}

	/// <summary>
	/// A conflict on a whole unit, whose contents were changed on both sides.
	/// </summary>
	public ContentsConflictItem(Guid id) : this(id, ModificationType.Change, ModificationType.Change)
	{
	}

	public Guid ID { get; }

	public ModificationType HeadModification { get; }

	public ModificationType MineModification { get; }

	/// <summary>
	/// Two items are equal when their ID and both modification values match; a null argument is
	/// never equal.
	/// </summary>
	public bool Equals(ContentsConflictItem other)
	{
		if (other == null)
		{
			return false;
		}

		if (ReferenceEquals(this, other))
		{
			return true;
		}

		return other.ID.Equals(ID) && object.Equals(other.HeadModification, HeadModification) && object.Equals(other.MineModification, MineModification);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}

		if (ReferenceEquals(this, obj))
		{
			return true;
		}

		// An exact type match is required, so an instance of a derived type never equals a base
		// instance, and the comparison stays symmetric.
		if (obj.GetType() != typeof(ContentsConflictItem))
		{
			return false;
		}

		return Equals((ContentsConflictItem)obj);
	}

	public override int GetHashCode()
	{
		unchecked
		{
			// Multiplies by 397 and xors in each field. Unchecked lets the multiplications wrap
			// instead of throwing in a checked build. Equal items get equal hashes because the
			// same three fields feed both methods.
			var result = ID.GetHashCode();
			result = (result * 397) ^ HeadModification.GetHashCode();
			result = (result * 397) ^ MineModification.GetHashCode();
			return result;
		}
	}

	public override string ToString()
	{
		return $"{ID} {HeadModification} {MineModification}";
	}

	public static string ConvertToJson([CanBeNull] IList<ContentsConflictItem> conflicts)
	{
		// Null and empty input both give "", not an object with an empty array; ConvertFromJson
		// maps "" back to no items.
		if (conflicts == null || !conflicts.Any())
		{
			return "";
		}

		var stringBuilder = new StringBuilder();
		using (var writer = new JsonTextWriter(new StringWriter(stringBuilder)))
		{
			writer.WriteStartObject();

			writer.WritePropertyName("Conflicts"); //all of the conflictItems in an array
			writer.WriteStartArray();

			foreach (var conflictItem in conflicts)
			{
				writer.WriteStartObject();
				writer.WritePropertyName("ID");
				// Guid.ToString gives the hyphenated 32-digit form, which the Guid(string)
				// constructor in ConvertFromJson parses.
				writer.WriteValue(conflictItem.ID.ToString());
				writer.WritePropertyName("HeadModification");
				// Enum values are written by name, not by number.
				writer.WriteValue(conflictItem.HeadModification.ToString());
				writer.WritePropertyName("MineModification");
				writer.WriteValue(conflictItem.MineModification.ToString());
				writer.WriteEndObject();
			}

			writer.WriteEndArray();
			writer.WriteEndObject();
		}

		return stringBuilder.ToString();
	}

	public static IEnumerable<ContentsConflictItem> ConvertFromJson(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return [];
		}

		var conflictItems = new List<ContentsConflictItem>();
		// Non-empty input must be a JSON object with a Conflicts array. JObject.Parse throws on
		// malformed text, and a missing Conflicts property leaves jsonItems null, so the Cast call
		// throws.
		var jObject = JObject.Parse(json);
		var jsonItems = (JArray)jObject["Conflicts"];
		// Every array element must be an object whose three properties hold string values; other
		// shapes fail in the casts.
		conflictItems.AddRange(jsonItems.Cast<JObject>().Select(obj => new ContentsConflictItem(new Guid((string)(((JValue)obj["ID"]).Value)), EnumUtil.Parse<ModificationType>((string)(((JValue)obj["HeadModification"]).Value)), EnumUtil.Parse<ModificationType>((string)(((JValue)obj["MineModification"]).Value)))));
		return conflictItems;
	}
}
