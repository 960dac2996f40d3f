using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Creates forms to let users commit their work. This interface provides an abstraction to make commit trackable to facilitate testing.
    /// </summary>
    internal interface ICommitFormFactory
    {
        /// <summary>
        /// Creates a commit form
        /// </summary>
        ICommitForm Create(IProject project, CommitState commitState, CommitPreparationState preparationState);
    }
}
