/*
 * Base for property-bearing objects: subclasses collect properties, and each value is set through
 * the property itself, then validated.
 */
namespace Zenranix.Modeler.UIFramework.Properties
{
    public abstract class PropertiesObject : IPropertiesObject
    {
        /// <inheritdoc/>
        public abstract void CollectProperties(IPropertyCollection properties);

        /// <inheritdoc/>
        public bool SetPropertyValue(IPropertyInfo propertyInfo, object value)
        {
            // The value is applied before validation and is not reverted, so a false result still
            // leaves it set.
            propertyInfo.SetValue(value);

            return propertyInfo.Validate().Successful;
        }
    }
}
