/*
 * Pairs one property's metadata with its owning object; Deconstruct unpacks both into a tuple.
 */
namespace Zenranix.Modeler.UIFramework.Properties
{
    public interface IPropertyContext
    {
        IPropertyInfo PropertyInfo { get; }

        IPropertiesObject PropertiesObject { get; }

        void Deconstruct(out IPropertyInfo propertyInfo, out IPropertiesObject propertiesObject);
    }
}
