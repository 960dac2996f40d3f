/*
 * Property set for an object mapping element. It lists the static properties first, then the
 * Entity row. It adds association, object-handling and microflow rows only when the element's
 * parent is not a choice. Each row reads its value through a lambda, so the row shows the
 * element's current value.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.Utility.Property;

namespace Zenranix.Modeler.Integration
{
  class ObjectMappingElementProperties : PropertiesObject, IDocumentObjectProperties
  {
    private readonly IObjectMappingElement mappingObjectElement;

    public ObjectMappingElementProperties(IObjectMappingElement mappingObjectElement)
    {
      this.mappingObjectElement = mappingObjectElement;
    }

    public override void CollectProperties(PropertyCollection properties)
    {
      PropertyCollectionUtil.AddStaticProperties(properties, typeof(ObjectMappingElement), mappingObjectElement);

      PropertyCollectionUtil.AddProperty(properties,
        "Object mapping", "Entity",
        () => mappingObjectElement.EntityId);

      // Elements under a Choice show only the Entity row, with no association, handling or
      // microflow rows.
      if (mappingObjectElement.ParentElementType != ElementType.Choice)
      {
        PropertyCollectionUtil.AddProperty(properties,
          "Object mapping", "Association to parent",
          () => mappingObjectElement.AssociationId);

        var tObjHandling = PropertyCollectionUtil.AddProperty(properties,
          "Object mapping", "To obtain objects",
          () => mappingObjectElement.ObjectHandling).
          DefaultValue(ObjectHandlingEnum.Custom).
          TypeConverter(typeof (MxEnumConverter));

        // The microflow row appears only when a mapping microflow call exists, since its getter
        // reads MicroflowId through that call.
        if (mappingObjectElement.MappingMicroflowCall != null)
        {
          PropertyCollectionUtil.AddProperty(properties,
              "Object mapping", "Microflow to obtain objects",
              () => mappingObjectElement.MappingMicroflowCall.MicroflowId);
        }

        PropertyCollectionUtil.AddProperty(properties,
          "Object mapping", "If not found",
          () => mappingObjectElement.ObjectHandlingBackup);
      }
    }

    /// <summary>
    /// Lets the property framework reach the element whose properties are being shown.
    /// </summary>
    public Common.IDocumentObject GetDocumentObject()
    {
      return mappingObjectElement;
    }
  }
}
