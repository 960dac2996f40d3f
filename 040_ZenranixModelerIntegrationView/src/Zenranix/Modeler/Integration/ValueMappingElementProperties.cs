/*
 * Exposes a single value mapping element to the property grid as read-only rows, grouped under
 * Entity Attribute, Value mapping, Restrictions and Schema. CollectProperties registers each row
 * with a getter lambda over the wrapped element. GetDocumentObject hands that same element back,
 * so the pane can link the rows to their document object.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Integration
{
	internal class ValueMappingElementProperties : PropertiesObject, IDocumentObjectProperties
	{
		/// <summary>
		/// This is the only state. Every getter and GetDocumentObject read from this element.
		/// </summary>
		private readonly IValueMappingElement valueMappingElement;

		public ValueMappingElementProperties(IValueMappingElement valueMappingElement)
		{
			this.valueMappingElement = valueMappingElement;
		}

		/// <summary>
		/// The first argument is the category and the second is the row label. Values are lambdas,
		/// so they are read whenever the grid asks, not only once here.
		/// </summary>
		public override void CollectProperties(PropertyCollection properties)
		{
			// An element with no attribute shows an empty string instead of a null-reference
			// failure.
			properties.AddProperty("Entity Attribute", "Attribute",
                () => valueMappingElement.AttributeId == null ? string.Empty : valueMappingElement.AttributeId.FullName);

			properties.AddProperty("Value mapping", "Data type", () => valueMappingElement.DataType);
            properties.AddProperty("Value mapping", "Convert using", () => valueMappingElement.ConverterId);
            properties.AddProperty("Value mapping", "Is key", () => valueMappingElement.IsKey);

			// A value of -1 hides the row: a MaxLength of 50 adds a "MaxLength" row, while -1 adds
			// none. The two checks below work the same way for their values. The test runs once at
			// collection time, so a later change to or from -1 does not add or remove the row.
			if (valueMappingElement.MaxLength != -1)
			{
				properties.AddProperty("Restrictions", "MaxLength", () => valueMappingElement.MaxLength);
			}

			if (valueMappingElement.FractionDigits != -1)
			{
				properties.AddProperty("Restrictions", "FractionDigits", () => valueMappingElement.FractionDigits);
			}

			if (valueMappingElement.TotalDigits != -1)
			{
				properties.AddProperty("Restrictions", "TotalDigits", () => valueMappingElement.TotalDigits);
			}

			properties.AddProperty("Schema", "Name", () => valueMappingElement.DisplayName);
			properties.AddProperty("Schema", "Namespace", () => valueMappingElement.DisplayNamespace);
			properties.AddProperty("Schema", "Type", () => valueMappingElement.DisplayType);
			properties.AddProperty("Schema", "Type Namespace", () => valueMappingElement.DisplayTypeNamespace);
			properties.AddProperty("Schema", "Path", () => valueMappingElement.DisplayPath);
			properties.AddProperty("Schema", "Is XML attribute", () => valueMappingElement.IsXmlAttribute);
			// Nillable is passed through ToString, so the grid shows its text form rather than the
			// raw value.
			properties.AddProperty("Schema", "Nillable", () => valueMappingElement.Nillable.ToString());
			properties.AddProperty("Schema", "MinOccurs", () => valueMappingElement.DisplayMinOccurs);
			properties.AddProperty("Schema", "MaxOccurs", () => valueMappingElement.DisplayMaxOccurs);
			properties.AddProperty("Schema", "Default name (map automatically)", () => valueMappingElement.DisplayMapAutomaticallyName);
		}

		/// <summary>
		/// Returns the same element given to the constructor.
		/// </summary>
		public IDocumentObject GetDocumentObject()
		{
			return valueMappingElement;
		}
	}
}
