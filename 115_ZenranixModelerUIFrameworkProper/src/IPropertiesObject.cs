namespace Zenranix.Modeler.UIFramework.Properties
{
    /// <summary>
    /// An object whose editable properties are listed in the properties view.
    /// </summary>
    public interface IPropertiesObject
    {
        /// <summary>
        /// Adds each editable property of this object to the given collection.
        /// </summary>
        void CollectProperties(IPropertyCollection properties);

        /// <summary>
        /// Sets the value of a property in that instance.
        /// It returns `true` when the property can have the value, according
        /// to its property validation - when it is implemented -.
        /// </summary>
        /// <param name="propertyInfo">The property metadata</param>
        /// <param name="value">The new value of the property</param>
        /// <returns>Whether the new value for the property is a valid value</returns>
        bool SetPropertyValue(IPropertyInfo propertyInfo, object value);
    }
}
