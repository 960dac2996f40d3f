namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Implement this interface if you want to be able to focus individual<br />
    /// objects on your container (e.g. grid view).
    /// </summary>
    public interface IFocusableObjectContainer
    {
        /// <summary>
        /// Focus the given object in the container and optionally select it.<br />
        /// If it is not found then no action will happen.
        /// </summary>
        /// <param name="obj">the object to focus</param>
        /// <returns>True if focusing the object succeeded, otherwise false</returns>
        bool FocusElement(object obj);
    }
}
