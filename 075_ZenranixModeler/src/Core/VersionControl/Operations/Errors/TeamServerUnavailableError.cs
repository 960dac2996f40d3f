/*
 * Error for a failed remote connection, using a resource message. The exception's full text
 * becomes the details, or null when no exception is passed.
 */
using System;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Errors
{
    public class TeamServerUnavailableError : VersionControlError
    {
        public TeamServerUnavailableError(Exception exception) : base(Properties.Resources.RemoteConnectError, exception?.ToString()) { }
    }
}
