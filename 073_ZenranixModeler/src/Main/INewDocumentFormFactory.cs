/*
 * Contract for creating a new document form for a project and a chosen folder.
 */
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Main
{
    public interface INewDocumentFormFactory
    {
        NewDocumentForm Create(Core.IProject project, IFolder selectedLocation);
    }
}
