namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// An editable property spec whose fluent methods hand back the spec under this same interface,
    /// for code that does not know the spec's own type.
    /// </summary>
    public interface IEditablePropertySpec<T> : IEditablePropertySpec<T, IEditablePropertySpec<T>>
    {
    }
}
