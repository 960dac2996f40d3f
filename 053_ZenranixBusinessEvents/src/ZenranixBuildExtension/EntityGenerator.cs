/*
 * Builds stored attributes in a Studio Pro domain model from parsed attribute definitions and
 * attaches them to entities. AddAttributeToEntity looks up the module that owns the entity's
 * domain model and passes it to CreateStoredAttribute, which sets name, type and documentation.
 */
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension
{
    public static class EntityGenerator
    {
        public static void AddAttributeToEntity(IModel model, IEntity entity, AttributeDefinitionModel attribute)
        {
            // The cast yields null when the domain model's container is not an IModule, and that
            // null is passed on unchanged.
            IModule? module = model.Root.GetDomainModelOfEntity(entity).Container as IModule;
            entity.AddAttribute(CreateStoredAttribute(model, module, attribute));
        }

        public static IAttribute CreateStoredAttribute(
            IModel model,
            IModule? moduleToAddNewEnumerationTo,
            AttributeDefinitionModel attribute,
            string? defaultValue = null)
        {
            IAttribute newAttribute = model.Create<IAttribute>();
            newAttribute.Name = attribute.Name;
            // The attribute type is built by the definition's own type object, which also receives
            // the target module.
            newAttribute.Type = attribute.Type.CreateAttributeType(model, moduleToAddNewEnumerationTo, attribute);
            newAttribute.Documentation = attribute.Type.Description;
            // With no default given, no IStoredValue is created and Value stays as model.Create
            // left it.
            if (defaultValue != null)
            {
                IStoredValue storedValue = model.Create<IStoredValue>();
                storedValue.DefaultValue = defaultValue;
                newAttribute.Value = storedValue;
            }
            return newAttribute;
        }
    }
}
