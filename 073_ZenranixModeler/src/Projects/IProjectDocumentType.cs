/*
 * Describes a project document type: a float weight, whether it has user-interface texts, and how
 * to create its document and its project explorer node.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects;

[RegisterAll]
public interface IProjectDocumentType : IDocumentType
{
    float Weight { get; }
    
    bool HasUserInterfaceTexts { get; }

    ProjectDocument CreateDocument(IProject project);

    ProjectExplorerNode CreateProjectExplorerNode(IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, ProjectDocument document, ProjectExplorerTreeInfo info);
}
