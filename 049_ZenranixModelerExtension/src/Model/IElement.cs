namespace Zenranix.Modeler.Extension.Model;

/// <summary>
/// A model element that is not a unit (it lives inside a document), exposed to extensions through
/// a proxy; <see cref="IModel.CreateElement{T}"/> creates one.
/// </summary>
public interface IElement
{
}
