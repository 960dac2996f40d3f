/*
 * Extension helpers that read facts about domain-model attributes and convert between attribute
 * type objects and their kind names. Rule lookups go through the attribute's container, matching a
 * validation rule by its rule-info class and the attribute's identifier. GetTypeAsString and
 * ToAttributeType form a round trip: an attribute type maps to an AttributeTypeKind name, and a
 * name or kind builds a fresh type object. The names "Float" and "Currency" are folded into
 * Decimal before parsing.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public static class AttrUtil
    {
        public const string ID_ATTRIBUTE_NAME = "ID";
        private const string CHANGED_DATE_ATTRIBUTE_NAME = "changedDate";
        private const string CREATED_DATE_ATTRIBUTE_NAME = "createdDate";

        /// <summary>
        /// True only for an AttributeIdentifier whose name equals "changedDate" exactly
        /// (case-sensitive ==). Any other identifier kind with that name gives false.
        /// </summary>
        public static bool IsChangedDateIdentifier(this Identifier identifier)
        {
            return identifier is AttributeIdentifier && identifier.Name == CHANGED_DATE_ATTRIBUTE_NAME;
        }

        /// <summary>
        /// Same test as IsChangedDateIdentifier, widened to also accept "createdDate".
        /// </summary>
        public static bool IsSystemDateTimeIdentifier(this Identifier identifier)
        {
            return identifier is AttributeIdentifier && (identifier.Name == CHANGED_DATE_ATTRIBUTE_NAME || identifier.Name == CREATED_DATE_ATTRIBUTE_NAME);
        }

        public static bool IsUnique(this IAttr attribute)
        {
            // && binds tighter than ||, so this reads as (rules exist and a unique rule targets
            // the attribute) or the type is auto-number. An auto-number attribute therefore counts
            // as unique even when its container has no rules.
            return attribute.Container.ValidationRules != null
                   && attribute.Container.ValidationRules.Any(r => r.RuleInfo is UniqueRuleInfo && r.AttributeId == attribute.Identifier)
                   || attribute.Type is AutoNumberAttributeType;
        }

        /// <summary>
        /// Whether a validation rule of the given kind targets the attribute, read like IsUnique.
        /// </summary>
        public static bool HasRuleInfo<TRuleInfo>(IAttr attribute) where TRuleInfo : RuleInfo
        {
            // The null check keeps Any from running on a missing rule list. With no list the
            // result is false, so CanBeEmpty returns true.
            return attribute.Container.ValidationRules != null
                   && attribute.Container.ValidationRules.Any(r => r.RuleInfo is TRuleInfo && r.AttributeId == attribute.Identifier);
        }

        /// <summary>
        /// An attribute may be empty unless a required rule targets it.
        /// </summary>
        public static bool CanBeEmpty(IAttr attribute) => !HasRuleInfo<RequiredRuleInfo>(attribute);

        public static int GetLength(this IAttr attribute)
        {
            // Only string types carry a length; any other type yields 0.
            if (attribute.Type is StringAttributeType stringAttributeType)
            {
                return stringAttributeType.Length;
            }

            return 0;
        }

        public static string GetEnumerationName(this IAttr attribute)
        {
            // A non-enumeration type yields an empty string rather than null.
            if (attribute.Type is EnumerationAttributeType enumerationAttributeType)
            {
                return enumerationAttributeType.EnumerationId.Name;
            }

            return string.Empty;
        }

        public static string GetTypeAsString(this IAttr attribute)
        {
            // Throws InvalidOperationException for any type class that GetAttributeTypeKind does
            // not list.
            return attribute.Type.GetAttributeTypeKind().ToString();
        }

        public static IAttributeType ToAttributeType(string typeString, Enumerations.EnumerationIdentifier enumerationId)
        {
            // Example: "Currency" becomes Decimal without parsing. "Integer" goes through
            // Enum.Parse, which is case-sensitive here and throws ArgumentException for a name
            // outside the enum.
            var attributeTypeKind =
                typeString == "Float" || typeString == "Currency" ?
                    AttributeTypeKind.Decimal :
                    (AttributeTypeKind) Enum.Parse(typeof(AttributeTypeKind), typeString);
            return attributeTypeKind.ToAttributeType(enumerationId);
        }

        public static IAttributeType ToAttributeType(this AttributeTypeKind attributeTypeKind, Enumerations.EnumerationIdentifier enumerationId = null)
        {
            // Each kind builds a new type object whose first constructor argument is null. Only
            // the Enum case uses enumerationId, which defaults to null. A kind value with no
            // branch throws.
            switch (attributeTypeKind)
            {
                case AttributeTypeKind.AutoNumber:
                    return new AutoNumberAttributeType(null);
                case AttributeTypeKind.Binary:
                    return new BinaryAttributeType(null);
                case AttributeTypeKind.Boolean:
                    return new BooleanAttributeType(null);
                case AttributeTypeKind.Decimal:
                    return new DecimalAttributeType(null);
                case AttributeTypeKind.DateTime:
                    return new DateTimeAttributeType(null);
                case AttributeTypeKind.Enum:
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
                    throw new InvalidOperationException(string.Format("Unknown attribute type '{0}'.", attributeTypeKind));
            }
        }

        /// <summary>
        /// Inverse of ToAttributeType. The checks run in order and the first matching class wins.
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
