/*
 * Maps an OData action parameter or return value, held as a JSON element, to a modeler type label.
 * ZenranixType reads typeKind, typeName and isCollection and picks a label: entities by the last
 * dot-separated part of the name, enumerations by the full name, and primitives by a fixed Edm
 * table. Any other kind yields null. OriginalType gives the raw typeName, and subclasses read the
 * same element through the protected property.
 */
using System.Linq;
using System.Text.Json;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.IntegrationOverview;

namespace Zenranix.Modeler.Integration.ODataServices.Consume;

using JsonElement = System.Text.Json.JsonElement;

public abstract class ActionInputOutput
{
    protected ActionInputOutput(JsonElement element)
    {
        Element = element;
    }

    protected JsonElement Element { get; }

    public string? ZenranixType
    {
        get
        {
            // Trim('_') strips leading and trailing underscores only, so "_Entity_" becomes
            // "Entity".
            var typeKind = Element.GetPropertyOrDefault("typeKind")?.GetStringOrDefault()?.Trim('_');
            var typeName = Element.GetPropertyOrDefault("typeName")?.GetStringOrDefault();
            // For example, "Namespace.Order" becomes "Order". A name with no dot stays whole.
            var typeNameElements = typeName?.Split('.').Last();
            var isCollection = Element.GetPropertyOrDefault("isCollection")?.GetBooleanOrDefault();

            // A missing or false isCollection counts as a single entity. An Edm name outside the
            // table, such as Edm.Stream, falls through to null.
            return typeKind switch
            {
                "Entity" when isCollection != true => $"Entity {typeNameElements}",
                "Entity" when isCollection == true => $"List of {typeNameElements}",
                "Enum" => $"Enumeration '{typeName}'",
                "Primitive" => typeName switch
                {
                    "Edm.Boolean" => "Boolean",
                    "Edm.Byte" => "Integer",
                    "Edm.Date" => "Date and time",
                    "Edm.Decimal" => "Decimal",
                    "Edm.Guid" => "String",
                    "Edm.Int16" => "Integer",
                    "Edm.Int32" => "Integer",
                    "Edm.Int64" => "Long",
                    "Edm.DateTimeOffset" => "Date and time",
                    "Edm.Double" => "Decimal",
                    "Edm.SByte" => "Integer",
                    "Edm.Single" => "Decimal",
                    "Edm.String" => "String",
                    "Edm.TimeOfDay" => "Date and time",
                    "Edm.Binary" => "Binary",
                    _ => null,
                },
                _ => null
            };

        }
    }

    public string? OriginalType => Element.GetPropertyOrDefault("typeName")?.GetStringOrDefault();
}
