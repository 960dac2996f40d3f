namespace Zenranix.Modeler.UIFramework.Properties
{
    /// <summary>
    /// A custom editor that a property can supply in place of the built-in one.
    /// </summary>
    public interface IPropertyEditor
    {
        /// <summary>
        /// Edit/update the value of the PropertyInfo in the PropertiesObject
        /// <br/>
        /// Call <see cref="IPropertiesObject.SetPropertyValue(IPropertyInfo, object)"/> so it will be validated to make sure it can have that value
        /// </summary>
        object EditValue(IPropertyContext propertyContext);
    }
}
