/*
 * Renders the value of one named property of an MprObject as display text, choosing a path by
 * whether the property is a list and whether it is primitive. Pointer values are resolved to the
 * target's type and name through typedDict, enums to captions and booleans to yes or no. Object
 * values are shown as their detailed text. Object lists are printed one numbered line per element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DiffLib
{
	public static class PropertyValueRenderer
	{
		public static string GetPropertyValue(MprObject obj, string propertyName, IReadOnlyDictionary<Guid, IStorageObject> typedDict, MprObject baseObject = null)
		{
			var property = obj.GetProperty(propertyName);
			// The element type taken from the type cache is used further down to recognise enum
			// values.
			var propertyType = TypeCache.GetCachedType(obj.Type)[property.Name].ThrowIfNull().ElementType;
			if (property.IsList)
			{
				if (property.IsPrimitive)
				{
					return GetPrimitiveListValue(property, propertyType, typedDict);
				}

				return GetObjectListValue(propertyName, baseObject, property, typedDict);
			}
			if (property.IsPrimitive)
			{
				return GetPrimitiveValue(property.Value, property, propertyType, typedDict);
			}

			return GetObjectValue((MprObject)property.Value, typedDict);
		}

		private static string GetPrimitiveListValue(MprProperty property, Type propertyType, IReadOnlyDictionary<Guid, IStorageObject> typedDict)
		{
			var elementsInList = (List<object>)property.Value;
			return elementsInList.Select((v, i) => GetPrimitiveValue(v, property, propertyType, typedDict)).NewlineSeparated();
		}

		private static string GetObjectListValue(string listPropertyName, MprObject baseObject, MprProperty property, IReadOnlyDictionary<Guid, IStorageObject> typedDict)
		{
			var elementsInList = (List<MprObject>)property.Value;

			// Without a base object, elements are numbered by their own position, starting at 1.
			if (baseObject == null)
			{
				return elementsInList.Select((o, i) => $"{i + 1}. {typedDict[o.ID].Detailed(stripImages: true)}").NewlineSeparated();
			}

			var baseObjectProperty = baseObject.GetProperty(listPropertyName);
			var baseElementsInList = (List<MprObject>)baseObjectProperty.Value;
			var baseIDs = baseElementsInList.ConvertAll(o => o.ID);

			// With a base object, each element is numbered by its position in the base object's
			// list, or "+" when it is absent there; base [A, B] and new [B, C] give "2. B" and "+.
			// C".
			return elementsInList
				.Select(o => new { o, baseIndex = baseIDs.IndexOf(o.ID) })
				.Select(a => new { a, baseIndexStr = a.baseIndex >= 0 ? (a.baseIndex + 1).ToString() : "+" })
				.Select(a => a.baseIndexStr + ". " + GetObjectValue(a.a.o, typedDict))
				.NewlineSeparated();
		}

		private static string GetPrimitiveValue(object value, MprProperty property, Type propertyType, IReadOnlyDictionary<Guid, IStorageObject> typedDict)
		{
			if (property.IsPointer)
			{
				var storageID = (Guid)value;
				// Guid.Empty marks an unset pointer and renders as the not-present text.
				return storageID == Guid.Empty ? Resources.PropertyValueNotPresent : typedDict[storageID].TypeAndName();
			}

			if (propertyType.IsEnum)
			{
				// Enum values are held here as their string names and are mapped to captions.
				return EnumUtil.GetCaption(propertyType, (string)value);
			}

			if (value is bool)
			{
				return BooleanUtil.ToYesNoString((bool)value);
			}

			return value.ToString();
		}

		private static string GetObjectValue(MprObject obj, IReadOnlyDictionary<Guid, IStorageObject> typedDict)
		{
			return obj != null ? typedDict[obj.ID].Detailed(stripImages: true) : Resources.PropertyValueNotPresent;
		}
	}
}
