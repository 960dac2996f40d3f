/*
 * Reads the git notes for an object SHA in a working directory, returning their text or an error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    public interface IGitReadNotesAction
    {
        Result<string, VersionControlError> Execute(string workingDirectory, string objectSha);
    }
}
