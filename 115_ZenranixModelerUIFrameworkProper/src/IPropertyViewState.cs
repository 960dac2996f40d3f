namespace Zenranix.Modeler.UIFramework.Properties
{
    /// <summary>
    /// Extra information for the view of a property (text box length, choices, numeric range, ...):
    /// each kind of property view has its own state type, which the view binder looks for.
    /// </summary>
    public interface IPropertyViewState
    {
    }
}
