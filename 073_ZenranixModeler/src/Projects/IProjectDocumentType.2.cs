/*
 * Marked RegisterAll. A document type with a float Weight and a flag for user-interface texts. It
 * creates a ProjectDocument for a project and a ProjectExplorerNode for such a document.
 */
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;

namespace Zenranix.Modeler.Projects
{
    using Zenranix.Modeler.Plugins.Gui;
    using Zenranix.Modeler.Utility;

    [RegisterAll]
    public interface IProjectDocumentType : IDocumentType
    {
        float Weight { get; }
        bool HasUserInterfaceTexts { get; }
        ProjectDocument CreateDocument(IProject project);
        ProjectExplorerNode CreateProjectExplorerNode(IExplorerOperations explorerOperations, ProjectDocument document, ProjectExplorerTreeInfo info);
    }
}
