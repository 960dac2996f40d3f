#nullable enable
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Anything which can provide an IDocumentedObject should implement this interface.
    /// </summary>
    /// <remarks>
    /// If this object is a Toolbox object, this method will return the part of the model that
    /// will be dragged to the canvas.
    /// </remarks>
    public interface IDocumentedObjectProvider
    {
        /// <summary>
        /// Returns the documented object represented by this object.
        /// </summary>
        IDocumentedObject? GetDocumentedObject();
    }
}
