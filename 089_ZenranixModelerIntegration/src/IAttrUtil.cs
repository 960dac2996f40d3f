/*
 * Converts between domain attribute types and their string or data-type forms. GetTypeAsString
 * names an attribute's type object as an AttributeTypeKind by type tests, and the string overload
 * of ToAttributeType parses such a name back into a new type object of the same kind. The DataType
 * overload maps a smaller set of kinds. Every type created here gets null as its first constructor
 * argument, and kinds without a case throw InvalidOperationException.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;

namespace Zenranix.Modeler.Integration
{
	public static class IAttrUtil
	{
		/// <summary>
		/// Only string attributes carry a length; every other type yields 0.
		/// </summary>
		public static int GetLength(this IAttr attribute)
		{
			StringAttributeType stringAttributeType = attribute.Type as StringAttributeType;
			if (stringAttributeType != null)
			{
				return stringAttributeType.Length;
			}
			return 0;
		}

		/// <summary>
		/// Returns the enumeration's name for enumeration attributes and an empty string for all
		/// other attributes.
		/// </summary>
		public static string GetEnumerationName(this IAttr attribute)
		{
			EnumerationAttributeType enumerationAttributeType = attribute.Type as EnumerationAttributeType;

			if (enumerationAttributeType != null)
			{
				return enumerationAttributeType.EnumerationId.Name;
			}
			return String.Empty;
		}

		public static string GetTypeAsString(this IAttr attribute)
		{
			return attribute.Type.GetAttributeTypeKind().ToString();
		}

		public static IAttributeType ToAttributeType(string typeString, EnumerationIdentifier enumerationId)
		{
			// Enum.Parse is case-sensitive and throws ArgumentException for a name that is not an
			// AttributeTypeKind member, before the switch is reached. The default branch only
			// catches defined kinds that have no case.
			AttributeTypeKind type = (AttributeTypeKind)Enum.Parse(typeof(AttributeTypeKind), typeString);
			switch (type)
			{
				case AttributeTypeKind.AutoNumber:
					return new AutoNumberAttributeType(null);
				case AttributeTypeKind.Binary:
					return new BinaryAttributeType(null);
				case AttributeTypeKind.Boolean:
					return new BooleanAttributeType(null);
				case AttributeTypeKind.Decimal:
					return new DecimalAttributeType(null);
				case AttributeTypeKind.Currency:
					return new CurrencyAttributeType(null);
				case AttributeTypeKind.Float:
					return new FloatAttributeType(null);
				case AttributeTypeKind.DateTime:
					return new DateTimeAttributeType(null);
				case AttributeTypeKind.Enum:
					// enumerationId is used only here and ignored for every other kind.
					return new EnumerationAttributeType(null, enumerationId);
				case AttributeTypeKind.HashString:
					return new HashedStringAttributeType(null);
				case AttributeTypeKind.Integer:
					return new IntegerAttributeType(null);
				case AttributeTypeKind.Long:
					return new LongAttributeType(null);
				case AttributeTypeKind.String:
					return new StringAttributeType(null);
				default:
					throw new InvalidOperationException(string.Format("Unknown attribute type '{0}'.", typeString));
			}

		}

		public static IAttributeType ToAttributeType(this DataType type)
		{
			switch (type.Kind)
			{
				case DataTypeKind.Boolean:
					return new BooleanAttributeType(null);
				case DataTypeKind.DateTime:
					return new DateTimeAttributeType(null);
				case DataTypeKind.Decimal:
					// A Decimal data type becomes a float attribute type, not a decimal one.
					return new FloatAttributeType(null);
				case DataTypeKind.Enumeration:
					return new EnumerationAttributeType(null, type.EnumerationId);
				case DataTypeKind.Integer:
					return new IntegerAttributeType(null);
				case DataTypeKind.String:
					// Strings get a length of 0 here, whereas the string overload uses the
					// single-argument constructor.
					return new StringAttributeType(null, 0);
				case DataTypeKind.Binary:
					return new BinaryAttributeType(null);
				default:
					throw new InvalidOperationException(string.Format("Cannot convert datatype {0} to attribute type.", type));
			}
		}


		/// <summary>
		/// The tests run in a fixed order and the first match wins, so if one of these classes
		/// derives from another, the order decides which kind is reported.
		/// </summary>
		private static AttributeTypeKind GetAttributeTypeKind(this IAttributeType attributeType)
		{
			if (attributeType is AutoNumberAttributeType)
			{
				return AttributeTypeKind.AutoNumber;
			}

			if (attributeType is BinaryAttributeType)
			{
				return AttributeTypeKind.Binary;
			}

			if (attributeType is BooleanAttributeType)
			{
				return AttributeTypeKind.Boolean;
			}

			if (attributeType is DecimalAttributeType)
			{
				return AttributeTypeKind.Decimal;
			}

			if (attributeType is CurrencyAttributeType)
			{
				return AttributeTypeKind.Currency;
			}

			if (attributeType is FloatAttributeType)
			{
				return AttributeTypeKind.Float;
			}

			if (attributeType is DateTimeAttributeType)
			{
				return AttributeTypeKind.DateTime;
			}

			if (attributeType is EnumerationAttributeType)
			{
				return AttributeTypeKind.Enum;
			}

			if (attributeType is HashedStringAttributeType)
			{
				return AttributeTypeKind.HashString;
			}

			if (attributeType is IntegerAttributeType)
			{
				return AttributeTypeKind.Integer;
			}

			if (attributeType is LongAttributeType)
			{
				return AttributeTypeKind.Long;
			}

			if (attributeType is StringAttributeType)
			{
				return AttributeTypeKind.String;
			}

			throw new InvalidOperationException(string.Format("Unknown attribute type '{0}'.", attributeType.GetType()));
		}

	}
}
