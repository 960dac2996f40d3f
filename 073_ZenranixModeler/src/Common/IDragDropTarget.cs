#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Interface for document objects to support drag and drop.
    /// </summary>
    public interface IDragDropTarget
    {
        /// <summary>
        /// Checks whether this target accepts the dragged object.
        /// </summary>
        Utility.Result Accepts(object obj);

        /// <summary>
        /// Handles the dragged object.
        /// </summary>
        /// <param name="obj">This parameter is guaranteed to have a positive result to a preceding call of the
        /// <see cref="Accepts"/> method.</param>
        void Drop(object obj);
    }
}
