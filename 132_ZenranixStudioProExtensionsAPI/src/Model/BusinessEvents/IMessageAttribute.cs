/*
 * One attribute of a business-event message: its domain-model attribute type, its name, a
 * description and an enumeration definition.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IMessageAttribute: IElement, IStructure
    {
        IAttributeType AttributeType { get; set; }
        string AttributeName { get; set; }
        string Description { get; set; }
        IAttributeEnumeration EnumerationDefinition { get; set; }
    }
}
