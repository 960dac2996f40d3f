/*
 * Reads the Git note for one object SHA within a project directory and returns it as a string or a
 * VersionControlError.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    public interface IGitReadNotesOperation : IVersionControlOperation
    {
        Result<string, VersionControlError> Execute(string projectDirectory, string objectSha);
    }
}
