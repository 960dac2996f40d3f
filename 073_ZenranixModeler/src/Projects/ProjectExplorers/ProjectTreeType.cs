/*
 * Selects which tree CreateProjectTree builds: the explorer's tree or the new document dialog's
 * tree.
 */
namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    public enum ProjectTreeType
    {
        ProjectExplorer,
        NewDocumentDialog
    }
}
