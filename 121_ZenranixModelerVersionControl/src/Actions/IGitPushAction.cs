/*
 * Pushes from a working directory, returning an empty success or an error. The refspec list is
 * optional and is passed as an Option.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitPushAction
    {
        Result<Nothing, VersionControlError> Execute(string workingDirectory, Option<IReadOnlyList<string>> refSpec);
    }
}
