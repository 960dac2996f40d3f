/*
 * Runs a name-capture check for a new Identifier and returns a bool.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Operations
{
    public interface IRenamer
    {
        bool CheckNameCapture(Identifier newIdentifier);
    }
}
