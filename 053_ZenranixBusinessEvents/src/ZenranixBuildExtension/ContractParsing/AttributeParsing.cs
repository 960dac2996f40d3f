/*
 * Maps between AsyncAPI property schemas and attribute type models, in both directions. Going
 * forward, a property's schema type and format choose the model. Going back, the runtime interface
 * of a domain-model attribute type chooses it. Inputs that match no case become an
 * UnsupportedTypeModel instead of throwing. A domain type's display name comes from running the
 * reverse mapping.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing
{
    public static class AttributeParsing
    {
        /// <summary>
        /// Creates attribute type model from a property model
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static AttributeTypeModel CreateAttributeTypeModel(PropertyModel property)
        {
            // A string with an unrecognized format becomes an enumeration only when Enum has at
            // least one entry. An integer with a missing or unknown format falls back to
            // IntegerTypeModel, so format "int16" gives IntegerTypeModel. A null Type matches no
            // case and yields an UnsupportedTypeModel built from null.
            return property.Type switch
            {
                "boolean" => new BooleanTypeModel(property),
                "string" => property.Format switch
                {
                    "date-time" => new DateTimeTypeModel(property),
                    "binary" => new BinaryTypeModel(property),
                    _ => property.Enum?.Any() == true ? new EnumerationTypeModel(property) : new StringTypeModel(property)
                },
                "number" => new DecimalTypeModel(property),
                "integer" => property.Format switch
                {
                    "int32" => new IntegerTypeModel(property),
                    "int64" => new LongTypeModel(property),
                    _ => new IntegerTypeModel(property)
                },
                _ => new UnsupportedTypeModel(property.Type)
            };
        }

        /// <summary>
        /// Returns one type of all attribute types
        /// </summary>
        /// <returns></returns>
        public static List<AttributeTypeModel> GetAllAttribute()
        {
            // Each model is built from an empty PropertyModel, so it carries no format, enum
            // values or length limits. BinaryTypeModel and UnsupportedTypeModel are not listed.
            return new List<AttributeTypeModel>
            {
                new BooleanTypeModel(new PropertyModel()),
                new DateTimeTypeModel(new PropertyModel()),
                new DecimalTypeModel(new PropertyModel()),
                new EnumerationTypeModel(new PropertyModel()),
                new IntegerTypeModel(new PropertyModel()),
                new LongTypeModel(new PropertyModel()),
                new StringTypeModel(new PropertyModel())
            };
        }

        /// <summary>
        /// Reverse mapping from a domain-model attribute type; AutoNumber, Binary and hashed
        /// strings are rejected as unsupported.
        /// </summary>
        public static AttributeTypeModel CreateAttributeTypeModel(IAttributeType type)
        {
            // Arms are tested in order, so a type implementing several listed interfaces takes the
            // first matching arm.
            return type switch
            {
                IAutoNumberAttributeType _ => new UnsupportedTypeModel("AutoNumber"),
                IBinaryAttributeType _ => new UnsupportedTypeModel("Binary"),
                IBooleanAttributeType _ => new BooleanTypeModel(type),
                IDateTimeAttributeType _ => new DateTimeTypeModel(type),
                IDecimalAttributeType _ => new DecimalTypeModel(type),
                IStringAttributeType _ => new StringTypeModel(type),
                ILongAttributeType _ => new LongTypeModel(type),
                IIntegerAttributeType _ => new IntegerTypeModel(type),
                IEnumerationAttributeType _ => new EnumerationTypeModel(type),
                IHashedStringAttributeType _ => new UnsupportedTypeModel("Hashed string"),
                _ => new UnsupportedTypeModel(type)
            };
        }

        public static string AttributeTypeToString(IAttributeType type)
        {
            // Unsupported types yield the display name of their UnsupportedTypeModel, such as one
            // built from "AutoNumber".
            return CreateAttributeTypeModel(type).DisplayName;
        }
    }
}
