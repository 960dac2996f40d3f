/*
 * Extension methods that translate data-contract schema values into modeler values: primitive
 * contract types into simple data types, a schema entity's key into an OData key, and a data
 * contract type into an OData version.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    internal static class PrimitiveZenranixTypeExtensions
    {
        /// <summary>
        /// Integer and Long both become Integer, and any primitive kind not listed becomes Unknown.
        /// </summary>
        internal static DataType ToSimpleDataType(
            this DataContract.Schema.IPrimitiveZenranixType @this)
        {
            switch (@this)
            {
                case DataContract.Schema.BinaryZenranixType _:
                    return DataType.Binary;
                case DataContract.Schema.BooleanZenranixType _:
                    return DataType.Boolean;
                case DataContract.Schema.DateTimeZenranixType _:
                    return DataType.DateTime;
                case DataContract.Schema.DecimalZenranixType _:
                    return DataType.Decimal;
                case DataContract.Schema.IntegerZenranixType _:
                case DataContract.Schema.LongZenranixType _:
                    return DataType.Integer;
                case DataContract.Schema.StringZenranixType _:
                    return DataType.String;
                default:
                    return DataType.Unknown;
            }
        }
    }

    /// <summary>
    /// Entity related extensions for Schema related classes
    /// </summary>
    public static class SchemaEntityExtensions
    {
        /// <summary>
        /// Builds one key part per key name, in schema order. Each part keeps the remote name and
        /// gets an entity-side name made valid and unique against the names already used for this
        /// key. Its remote type, filterability and attribute type come from the schema attribute
        /// with that remote name. Without a matching attribute, the part is filterable and typed
        /// Long.
        /// </summary>
        public static ODataKey CreateKey(this DataContract.Schema.IEntity schemaEntity)
        {
            var odataKey = new ODataKey(null);
            var allocatedNames = new System.Collections.Generic.HashSet<string>();
            foreach (var schemaKeyPart in schemaEntity.Key)
            {
                var schemaAttribute =
                    schemaEntity.Attributes.FirstOrDefault(x => x.RemoteName == schemaKeyPart);
                var validName =
                    (schemaKeyPart as string).GetValidUniqueName(allocatedNames);
                // Recording each name makes later key parts unique against it.
                allocatedNames.Add(validName);
                var odataKeyPart = new ODataKeyPart(odataKey) {
                    Name = schemaKeyPart,
                    EntityKeyPartName = validName,
                    RemoteType = schemaAttribute?.OriginalType,
                    // Note: we don't check Nullable because key parts should allow null by definition.
                    Filterable = schemaAttribute?.Filterable ?? true
                };
                // Falls back to a Long attribute type when there is no attribute or no attribute
                // type can be created from it.
                odataKeyPart.Type =
                    (schemaAttribute == null ?
                        null :
                        ExternalEntityCreator.CreateAttributeTypeWithoutEnums(schemaAttribute.ZenranixType))
                    ?? new LongAttributeType(odataKeyPart);

                odataKey.Parts.Add(odataKeyPart);
            }
            return odataKey;
        }
    }

    /// <summary>
    /// Enumerations for Schema classes
    /// </summary>
    public static class SchemaEnumerationExtensions
    {
        /// <summary>
        /// V2, V3 and V4 map to their OData versions; any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ODataVersion ToODataVersion(this DataContractType dataContractType) =>
            dataContractType switch
            {
                DataContractType.ODataV4 => ODataVersion.OData4,
                DataContractType.ODataV3 => ODataVersion.OData3,
                DataContractType.ODataV2 => ODataVersion.OData2,
                _ => throw new System.ArgumentOutOfRangeException(nameof(dataContractType), dataContractType, null),
            };
    }
}
