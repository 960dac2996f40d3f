/*
 * Builds a commit form for a project from its commit state and preparation state.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    internal interface ICommitFormFactory
    {
        ICommitForm Create(IProject project, CommitState commitState, CommitPreparationState preparationState);
    }
}
