/*
 * Renders one property of a stored object as display text for merge views. The property's element
 * type is read from the type cache, then the value is handled as a list or a single value, and as
 * a primitive or an object. Primitives become enum captions, Yes/No or ToString output. Objects
 * are described through typedDict, which is keyed by object ID and must hold every referenced
 * object. Lists are joined with one entry per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
	public static class PropertyValueRenderer
	{
		public static string GetPropertyValue(MprObject obj, string propertyName, IReadOnlyDictionary<Guid, IDocumentObject> typedDict, MprObject baseObject = null)
		{
			var property = obj.GetProperty(propertyName);
			// The element type from the cache decides whether primitives, including list items,
			// are shown as enum captions.
			var propertyType = Database.TypeCache.GetCachedType(obj.Type)[property.Name].ThrowIfNull().ElementType;
			
			if (property.IsList)
			{
				return property.IsPrimitive ? GetPrimitiveListValue(property, propertyType) : GetObjectListValue(propertyName, baseObject, property, typedDict);
			}

			return property.IsPrimitive ? GetPrimitiveValue(property.Value, propertyType) : GetObjectValue((MprObject)property.Value, typedDict);
		}

		private static string GetPrimitiveListValue(MprProperty property, Type propertyType)
		{
			return ((List<object>)property.Value).Select(v => GetPrimitiveValue(v, propertyType)).NewlineSeparated();
		}

		private static string GetObjectListValue(string listPropertyName, MprObject baseObject, MprProperty property, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
		{
			var list = (List<MprObject>)property.Value;
			if (baseObject == null)
			{
				// Object is newly added
				return list.Select((o, i) => $"{i + 1}. {typedDict[o.ID].GetDescription(DescriptionType.WithDocumentation)}").NewlineSeparated();
			}

			// Find the original object to compare the index
			var baseValue = (List<MprObject>)baseObject.GetProperty(listPropertyName).Value;
			var baseIDs = baseValue.ConvertAll(o => o.ID);
			// Each entry is numbered by its 1-based position in the base list, or by '+' if it is
			// absent there. For example, base [A, B] and current [B, C] render '2. B' and '+. C'.
			return list.Select(o => (o, baseIndex: baseIDs.IndexOf(o.ID)))
				.Select(a => (a, index: a.baseIndex >= 0 ? (a.baseIndex + 1).ToString() : "+"))
				.Select(a => a.index + ". " + typedDict[a.Item1.o.ID].GetDescription(DescriptionType.WithDocumentation))
				.NewlineSeparated();
		}

		private static string GetPrimitiveValue(object value, Type propertyType)
		{
			if (propertyType.IsEnum)
			{
				// Enum values are expected to be stored as their string names; the cast throws for
				// any other type.
				return EnumUtil.GetCaption(propertyType, (string)value);
			}

			if (value is bool boolValue)
			{
				return boolValue ? "Yes" : "No";
			}
			
			return value.ToString();
		}

		private static string GetObjectValue(MprObject obj, IReadOnlyDictionary<Guid, IDocumentObject> typedDict)
		{
			// A null reference renders the not-present text instead of a lookup.
			return obj == null ? Resources.PropertyValueNotPresent : typedDict[obj.ID].GetDescription(DescriptionType.WithDocumentation);
		}
	}
}
