/*
 * Describes which level the status panel is showing: nothing, the whole project, or a zoomed-in
 * view of one document. Each nested sealed class carries the grids that its level needs, and
 * ZoomedInLevel keeps the project grid as well.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Status.States;

namespace Zenranix.Modeler.VersionControl.Status
{
    internal abstract class RevStatusPanelLevel
    {
        public sealed class None : RevStatusPanelLevel
        {
        }

        public sealed class ProjectLevel : RevStatusPanelLevel
        {
            public ProjectLevel(ProjectStatusGrid projectStatusGrid)
            {
                this.ProjectStatusGrid = projectStatusGrid;
            }

            public ProjectStatusGrid ProjectStatusGrid { get; }
        }

        public sealed class ZoomedInLevel : RevStatusPanelLevel
        {
            public ZoomedInLevel(ProjectStatusGrid projectStatusGrid, IDocumentLevelState documentLevelState, IDocumentStatusGrid documentStatusGrid)
            {
                this.ProjectStatusGrid = projectStatusGrid;
                this.DocumentLevelState = documentLevelState;
                this.DocumentStatusGrid = documentStatusGrid;
            }

            public ProjectStatusGrid ProjectStatusGrid { get; }
            public IDocumentLevelState DocumentLevelState { get; }
            public IDocumentStatusGrid DocumentStatusGrid { get; }
            /// <summary>
            /// The only settable member, so an object grid can be added or replaced without
            /// building a new level; the other grids are fixed at construction.
            /// </summary>
            public Option<ObjectStatusGrid> ObjectStatusGrid { get; set; }
        }
    }
}
