namespace Zenranix.Modeler.Utility.UIFramework.Controls
{
    public interface IFocusableObjectContainer
    {
        /// <returns>Returns true if the owner of this element was succesfully focused.</returns>
        bool FocusElement(object obj);
    }
}
