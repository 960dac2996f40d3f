using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// TryCreate returns null instead of throwing. In the overload with format, format holds the
    /// detected value whenever detection succeeded, even if the result is null.
    /// </summary>
    public interface IWorkingCopyFactory
    {
        /// <summary>
        /// Creates a new remote repository connection
        /// </summary>
        IWorkingCopy Create(Uri repositoryRootUrl, IRevLine branch);

        /// <summary>
        /// Creates a new working copy based on the repository given
        /// </summary>
        IWorkingCopy Create(IRevRepository repository, IRevLine branch);

        /// <summary>
        /// Tries to generate a WorkingCopy from the projectFilePath given
        /// </summary>
        [CanBeNull]
        IWorkingCopy TryCreate(string projectFilePath);


        /// <summary>
        /// Tries to generate a WorkingCopy from the projectFilePath given
        /// </summary>
        [CanBeNull]
        IWorkingCopy TryCreate(string projectFilePath, out WorkingCopyFormat? format);
    }
}
