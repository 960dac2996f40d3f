/*
 * Creates an IUpdater for the given project.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Operations
{
    public interface IUpdaterFactory
    {
        IUpdater Create(IProject project);
    }
}
