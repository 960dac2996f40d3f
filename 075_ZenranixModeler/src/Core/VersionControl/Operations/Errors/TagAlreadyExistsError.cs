/*
 * Error with a fixed message and no parameters; it is a distinct type so callers can match on it.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class TagAlreadyExistsError : VersionControlError
    {
        public TagAlreadyExistsError() : base("Tag already exists.")
        {
        }
    }
}
