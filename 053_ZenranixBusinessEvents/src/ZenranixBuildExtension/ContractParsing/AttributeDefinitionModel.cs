/*
 * Wraps one attribute of a business event message under a name and an AttributeTypeModel, built
 * from a parsed contract property, from an existing message attribute, or from an entity
 * attribute. SetType writes a new type back onto whichever linked element the instance was built
 * from. The type-model overload first finds the enclosing module, so the type model can add
 * documents there, then passes the created IAttributeType to the second overload. For message
 * attributes with an enumeration type, it also stores an enumeration snapshot.
 */
using System;
using JetBrains.Annotations;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

public class AttributeDefinitionModel
{
    /// <summary>
    /// Set only by the message-attribute constructor. When present, SetType replaces its
    /// AttributeType.
    /// </summary>
    private readonly IMessageAttribute? originalDefinition;
    /// <summary>
    /// Set only by the entity-attribute constructor. When present, SetType replaces its Type.
    /// </summary>
    private readonly IAttribute? originalEntityAttribute;
    public string Name { get; }
    public AttributeTypeModel Type { get; }

    public void SetType(IModel model, AttributeTypeModel newType)
    {
        // An enumeration type that still has to create its enumeration document adds it to the
        // module that holds the linked element.
        IStructure? container = (IStructure?)originalEntityAttribute ?? originalDefinition;
        // Climbs the container chain until it reaches the nearest IModule or runs out of
        // containers, which leaves null.
        while (container is not null and not IModule)
            container = container.Container;
        SetType(model, newType.CreateAttributeType(model, container as IModule, this));
    }

    public void SetType(IModel model, IAttributeType newAttributeType)
    {
        if (originalDefinition is not null)
        {
            originalDefinition.AttributeType = newAttributeType;
            if (newAttributeType is IEnumerationAttributeType newEnumerationType)
            {
                // Runs after the assignment, so the snapshot is taken from the enumeration
                // document that the new type references.
                SyncEnums.StoreEnumerationSnapshot(model, originalDefinition, newEnumerationType.Enumeration.Resolve());
            }
        }
        // Each constructor sets at most one linked element, so at most one of the two branches
        // does anything for an instance. An instance built from a contract property has neither,
        // and nothing is written.
        if (originalEntityAttribute is not null)
        {
            originalEntityAttribute.Type = newAttributeType;
        }
    }

    public AttributeDefinitionModel(string name, PropertyModel property)
    {
        Name = name;
        // Neither linked element is set, so SetType on this instance changes no model element.
        Type = AttributeParsing.CreateAttributeTypeModel(property);
    }
    
    public AttributeDefinitionModel(IMessageAttribute attribute)
    {
        Name = attribute.AttributeName;
        Type = AttributeParsing.CreateAttributeTypeModel(attribute.AttributeType);
        // Copied after the type model is built because the base constructor that takes an
        // IAttributeType leaves Description unset.
        Type.Description = attribute.Description;
        originalDefinition = attribute;
    }

    public AttributeDefinitionModel(IAttribute attribute)
    {
        originalEntityAttribute = attribute;
        Name = attribute.Name;
        Type = AttributeParsing.CreateAttributeTypeModel(attribute.Type);
        // Entity attributes keep their text in Documentation, which is used here as the type
        // model's Description.
        Type.Description = attribute.Documentation;
    }
}
