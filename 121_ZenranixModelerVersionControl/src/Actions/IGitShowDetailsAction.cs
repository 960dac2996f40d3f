/*
 * Shows details for an object SHA in a project directory, given the remote URI, and returns an
 * empty success or an error.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    public interface IGitShowDetailsAction
    {
        Result<Nothing, VersionControlError> Execute(string projectDirectory, string objectSha, Uri remoteUri);
    }
}
