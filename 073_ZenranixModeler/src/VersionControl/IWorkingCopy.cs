using System;
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// A version controlled working copy
    /// </summary>
    public interface IWorkingCopy
    {
        /// <summary>
        /// Gets the branch that the working copy is currently on
        /// </summary>
        IRevLine Branch { get; }

        /// <summary>
        /// Gets the url of the working copy branch
        /// </summary>
        Uri Url { get; }

        /// <summary>
        /// Gets the url of the repository root
        /// </summary>
        Uri RootUrl { get; }

        /// <summary>
        /// Gets the remote repository connection
        /// </summary>
        IRevRepository Repository { get; }

        /// <summary>
        /// Creates a new working copy based on this instance but with a new branch
        /// </summary>
        IWorkingCopy WithBranch(IRevLine branch);
    }
}
