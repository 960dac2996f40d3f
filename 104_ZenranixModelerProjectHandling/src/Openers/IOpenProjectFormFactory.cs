/*
 * Creates the open-app dialog, with no pre-selected repository or branch.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    interface IOpenProjectFormFactory
    {
        OpenProjectForm Create();
    }
}
