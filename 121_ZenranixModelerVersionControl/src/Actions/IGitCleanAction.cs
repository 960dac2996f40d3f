/*
 * Cleans a working directory given its remote URI. The local clone flow runs it before the silent
 * pull.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    public interface IGitCleanAction
    {
        Result<Nothing, VersionControlError> Execute(Uri remoteUri, string workingDirectory);
    }
}
