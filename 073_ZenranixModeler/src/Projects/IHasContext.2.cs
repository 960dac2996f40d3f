/*
 * Anything that can return an IProject.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Projects
{
    public interface IHasContext
    {
        IProject GetProject();
    }
}
