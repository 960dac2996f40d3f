/*
 * Gets the commit signature of the current user for a repository, or a VersionControlError
 * instead.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Git
{
    internal interface IGitSignatureProvider
    {
        Result<Signature, VersionControlError> RetrieveCurrentUserSignature(IRepository repository);
    }
}
