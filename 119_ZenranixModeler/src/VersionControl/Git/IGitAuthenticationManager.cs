/*
 * Builds LibGit2Sharp credentials handlers and clears the stored credentials for a remote
 * endpoint.
 */
using LibGit2Sharp.Handlers;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git
{
    internal interface IGitAuthenticationManager
    {
         /// <summary>
         /// Allows 2 throttle attempts when no count is given.
         /// </summary>
         CredentialsHandler CreateCredentialsProvider(int maxThrottleAttempts = 2);
         void ClearCredentials(string remoteEndpoint);
    }
}
