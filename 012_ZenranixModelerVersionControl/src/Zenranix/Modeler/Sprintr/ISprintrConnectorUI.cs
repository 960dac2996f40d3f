/*
 * Holds the list of Sprintr projects and refreshes it, with or without a progress display.
 */
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Sprintr
{
    public interface ISprintrConnectorUI
    {
        ReadOnlyList<ISprintrProject> Projects { get; }

        void RefreshProjectsWithProgress();

        void RefreshProjects();
    }
}
