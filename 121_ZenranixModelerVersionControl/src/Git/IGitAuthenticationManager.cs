/*
 * Supplies git credentials in three ways. It creates a LibGit2Sharp credentials handler for clone
 * and fetch options, looks up an optional credential per remote URI, and clears the credentials
 * for an endpoint. By default the handler allows 2 throttle attempts.
 */
using System;
using System.Net;
using LibGit2Sharp.Handlers;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.TeamServer;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Sprintr.Api;

namespace Zenranix.Modeler.VersionControl.Git;

internal interface IGitAuthenticationManager
{
    CredentialsHandler CreateCredentialsProvider(int maxThrottleAttempts = 2, bool isAutoTriggeredMode = false);
    Option<NetworkCredential> TryGetCredential(Uri remoteUri, bool isAutoTriggeredMode);
    void ClearCredentials(string remoteEndpoint);
}
