namespace Zenranix.Modeler.UIFramework.Properties
{
    /// <summary>
    /// Provides custom properties that are added to the properties view.
    /// </summary>
    public interface ICustomPropertiesProvider
    {
        /// <summary>
        /// Returns the custom properties that are added to the properties view.
        /// </summary>
        IPropertyCollection GetCustomProperties();
    }
}
