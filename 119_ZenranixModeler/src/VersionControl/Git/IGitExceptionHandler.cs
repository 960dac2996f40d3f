/*
 * Converts a LibGit2Sharp exception, together with a message and an optional remote URL, into a
 * VersionControlError. The exception is marked NotNull.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Git
{
    internal interface IGitExceptionHandler
    {
        VersionControlError HandleException([NotNull]LibGit2SharpException exception, string errorMessage, Option<string> remoteUrl);
    }
}
