using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Wrapper around connection to Sprintr. Can be replaced by a dummy implementation.
    /// </summary>
    public interface ISprintrConnector
    {
        /// <summary>
        /// Occurs when the <see cref="Projects"/> collection has changed.
        /// </summary>
        event Action ProjectsChanged;

        /// <summary>
        /// Gets a collection of all the Sprintr projects the configured Sprintr user has access to.
        /// </summary>
        ReadOnlyList<ISprintrProject> Projects { get; }

        /// <summary>
        /// Gets a value indicating whether sprintr connector could retrieve sprintr projects.
        /// </summary>
        bool CouldRetrieveSprintrProjects { get; }
    }
}
