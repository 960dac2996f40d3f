/*
 * Error built directly from an exception, which is handed to the base constructor unchanged; its
 * type lets callers recognise this case.
 */
using System;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class RemoteChangesError : VersionControlError
    {
        public RemoteChangesError(Exception exception) : base(exception)
        {
        }
    }
}
