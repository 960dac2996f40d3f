/*
 * Declares creation of a CommitState for a project, seeded with an initial message.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    interface ICommitStateFactory
    {
        CommitState Create(IProject project, string initialMessage);
    }
}
