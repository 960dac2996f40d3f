/*
 * Wraps a SOAP cloud service. Each public method builds a fresh client proxy through DoRequest,
 * sends the signed-in user's login with the request, and maps the generated response types onto
 * the modeler's own App, DeploymentResult and status enums. The endpoint address, binding and HTTP
 * endpoint behavior are read from the injected providers on every call. Credentials are read from
 * the sign-in manager at call time, so a user must be signed in before any public method is
 * called.
 */
using System.Security;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Zenranix.Common;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network.Soap;
using Git_CloudService=Zenranix.Modeler.CloudConnector.Git_CloudService;

namespace Zenranix.Modeler.CloudConnector;

internal class CloudServiceFacade
{
    private readonly ICloudServiceEndPointProvider cloudServiceEndPointProvider;
    private readonly ISignInManager                signInManager;
    private readonly ISoapConfigurationProvider    soapConfigurationProvider;

    public CloudServiceFacade(ICloudServiceEndPointProvider cloudServiceEndPointProvider, ISignInManager signInManager, ISoapConfigurationProvider soapConfigurationProvider)
    {
        this.cloudServiceEndPointProvider = cloudServiceEndPointProvider;
        this.signInManager                = signInManager;
        this.soapConfigurationProvider    = soapConfigurationProvider;
    }

    /// <summary>
    /// Builds the login sent with each request and throws InvalidOperationException when no user is
    /// signed in. The Password field carries the access token, unwrapped from its SecureString into
    /// a plain string.
    /// </summary>
    Git_CloudService.MxIDLogin IDLogin
    {
        get
        {
            if (!signInManager.IsUserSignedIn)
            {
                throw new InvalidOperationException("MxID credentials not set.");
            }

            String username = signInManager.RetrieveUserName().ValueOrDefault();
            SecureString password = signInManager.RetrieveAccessTokenSilently().ValueOrDefault();

            return new()
            {
                UserName = username,
                Password = password.ToUnsecuredString()
            };
        }
    }

    /// <summary>
    /// Creates, configures and disposes one proxy per request, so no channel state is shared
    /// between calls.
    /// </summary>
    TResult DoRequest<TResult>(Func<Git_CloudService.CloudServicePortTypeClient, TResult> action)
    {
        EndpointAddress endpoint = new(this.cloudServiceEndPointProvider.EndPointAddress);
        Binding binding = this.soapConfigurationProvider.GetBinding(endpoint);
        IEndpointBehavior behavior = this.soapConfigurationProvider.GetHttpMessageHandlerEndpointBehavior();

        using Git_CloudService.CloudServicePortTypeClient proxy = new(binding, endpoint);

        // Added before the action runs, because endpoint behaviors are applied when the channel
        // opens.
        proxy.Endpoint.EndpointBehaviors.Add(behavior);

        try
        {
            return action(proxy);
        }
        catch
        {
            // A faulted channel cannot be closed cleanly; aborting it lets disposal complete
            // quietly so the original error reaches the caller.
            proxy.Abort();
            throw;
        }
    }

    public bool CanBuildZenranixVersion(string zenranixVersion)
    {
        Git_CloudService.CanBuildZenranixVersionResponse response = this.DoRequest(c => c.CanBuildZenranixVersion(this.IDLogin, new() { ZenranixVersion = zenranixVersion }));

        return response.CanBuild;
    }

    public App GetApp(string applicationID)
    {
        Git_CloudService.GetAppResponse response = this.DoRequest(c => c.GetApp(this.IDLogin, new() { ApplicationID = applicationID }));

        // Converts the service enum to the modeler's AppType by name, so both enums must share
        // member names.
        AppType appType = EnumUtil.Parse<AppType>(response.App.AppType.ToString());

        return new App(response.App.Name, response.App.URL, appType, response.App.LicenseeName);
    }

    public string BuildDeploymentPackage(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch, string tagMessage)
    {
        // The version tag is passed as separate numbers, for example 1, 4 and 2 for version 1.4.2.
        Git_CloudService.BuildDeploymentPackageResponse response = this.DoRequest(c => c.BuildDeploymentPackage(this.IDLogin, new()
            {
                ApplicationID = applicationID,
                Branch = branch,
                Revision = revision,
                TagMajor = tagMajor,
                TagMinor = tagMinor,
                TagPatch = tagPatch,
                TagMessage = tagMessage
            }));

        // Callers pass this job ID to GetBuildJobStatus to poll the build.
        return response.JobID;
    }

    public DeploymentResult GetBuildJobStatus(string jobID)
    {
        Git_CloudService.GetBuildJobStatusResponseBuildJobStatus status = this.DoRequest(c => c.GetBuildJobStatus(this.IDLogin, new() { JobID = jobID })).BuildJobStatus;

        // Maps BuildJobStatus by name in the same way as AppType, and passes the failure and error
        // fields through unchanged.
        return new(EnumUtil.Parse<BuildJobStatus>(status.Status.ToString()), status.ReasonForFailure, status.ErrorMessage, status.ErrorUrl, status.ErrorLinkCaption);
    }
}
