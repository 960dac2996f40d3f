/*
 * One item of a business-event enumeration, holding its string Value.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents
{
    public interface IAttributeEnumerationItem: IElement, IStructure
    {
        string Value { get; set; }
    }
}
