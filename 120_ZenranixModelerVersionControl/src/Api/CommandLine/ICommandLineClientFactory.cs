/*
 * Checks the command-line client, returning Nothing on success or a version control error.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Api.CommandLine
{
    public interface ICommandLineClientFactory
    {
        Result<Nothing, VersionControlError> CheckClient();
    }
}
