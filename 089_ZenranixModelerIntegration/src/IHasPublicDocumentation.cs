using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// Interface for objects that have public API documentation.
    /// </summary>
    public interface IHasPublicDocumentation
        : IUndoManagerProvider
    {
        /// <summary>
        /// Gets or sets the summary.
        /// </summary>
        /// <value>
        /// The summary.
        /// </value>
        string Summary { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; set; }
    }
}
