/*
 * A property info that also exposes an associated property grid property.
 */
namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public interface IFormsPropertyInfo : IPropertyInfo
    {
        IPropertyGridProperty FormsProperty { get; }
    }
}
