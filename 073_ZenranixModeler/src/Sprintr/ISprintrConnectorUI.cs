using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
    /// <summary>
    /// The Sprintr connector interface
    /// </summary>
    public interface ISprintrConnectorUI
    {
        /// <summary>
        /// Gets the projects.
        /// </summary>
        /// <value>The projects.</value>
        ReadOnlyList<ISprintrProject> Projects { get; }

        /// <summary>
        /// Refresh the projects with a wait cursor.
        /// </summary>
        void RefreshProjectsWithProgress();

        /// <summary>
        /// Refresh the projects.
        /// </summary>
        void RefreshProjects();
    }
}
