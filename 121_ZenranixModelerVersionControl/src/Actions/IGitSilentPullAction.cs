/*
 * Pulls into a working directory from a remote URI. The local clone flow calls it only after a
 * successful clean.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    public interface IGitSilentPullAction
    {
        Result<Nothing, VersionControlError> Execute(Uri remoteUri, string workingDirectory);
    }
}
