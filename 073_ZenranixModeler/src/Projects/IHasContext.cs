/*
 * Lets an object report the project it belongs to.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Projects;

public interface IHasContext
{
    IProject GetProject();
}
