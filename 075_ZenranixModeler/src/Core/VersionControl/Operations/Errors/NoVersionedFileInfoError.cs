/*
 * Error that carries only a caller-supplied message with no details; its own type lets callers
 * tell this case apart.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class NoVersionedFileInfoError : VersionControlError
    {
        public NoVersionedFileInfoError(string errorMessage) : base(errorMessage)
        {
        }
    }
}
