/*
 * Pushes from a repository. The refspecs are optional and are passed as an Option of a string
 * sequence. A failure comes back as a VersionControlError.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Logging;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using System.Collections.Generic;
using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitPushAction
    {
        Result<Nothing, VersionControlError> Execute(Repository repo, Option<IEnumerable<string>> refSpec);
    }
}
