/*
 * Supplies the property-grid entries for one object mapping element and exposes that element as
 * the document object behind them. Static properties of ObjectMappingElement come first, then the
 * entity. The association, object-handling, optional microflow and not-found entries are added
 * only when the element's handling is not Parameter.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates;
using Zenranix.Modeler.UIFramework.PropertyGrid;

namespace Zenranix.Modeler.Integration
{
	internal class ObjectMappingElementProperties : PropertiesObject, IDocumentObjectProperties
	{
		private readonly IObjectMappingElement mappingObjectElement;

		public ObjectMappingElementProperties(IObjectMappingElement mappingObjectElement)
		{
			this.mappingObjectElement = mappingObjectElement;
		}

		public override void CollectProperties(PropertyCollection properties)
		{
			properties.AddStaticProperties(typeof(ObjectMappingElement), mappingObjectElement);

			properties.AddProperty("Object mapping", "Entity", () => mappingObjectElement.EntityId);

			// Elements whose object comes from a parameter get only the entity; the association and
			// object-handling properties apply only under another element.
			if (mappingObjectElement.ObjectHandling != ObjectHandlingEnum.Parameter)
			{
				properties.AddProperty("Object mapping", "Association to parent", () => mappingObjectElement.AssociationId);

				var objectHandlingProperty = properties.AddProperty("Object mapping", "To obtain objects", () => mappingObjectElement.ObjectHandling);
				// Create is declared as the handling property's default, and MxEnumConverter
				// converts the enum value for display.
				objectHandlingProperty.DefaultValue(ObjectHandlingEnum.Create);
				objectHandlingProperty.TypeConverter(typeof(MxEnumConverter));

                // The microflow entry is added only when a mapping microflow call is present at
                // build time; its getter dereferences that call.
                if (mappingObjectElement.MappingMicroflowCall != null)
                    properties.AddProperty("Object mapping", "Microflow to obtain objects", () => mappingObjectElement.MappingMicroflowCall.MicroflowId);

				properties.AddProperty("Object mapping", "If not found", () => mappingObjectElement.ObjectHandlingBackup);
			}
		}

		public IDocumentObject GetDocumentObject()
		{
			return mappingObjectElement;
		}
	}
}
