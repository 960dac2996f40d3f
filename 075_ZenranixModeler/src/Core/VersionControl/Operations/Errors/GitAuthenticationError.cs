/*
 * Error that reports no access to a project. It always uses a fixed message, and the caller's text
 * is stored as the details.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class GitAuthenticationError : VersionControlError
    {
        public GitAuthenticationError(string errorDetails)
            : base("It appears that you do not have access to this project.", errorDetails)
        {
        }
    }
}
