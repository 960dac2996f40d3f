/*
 * Implements the cloud-service facade against the Git_CloudService generated client. Each abstract
 * operation becomes one SOAP call, and the reply is mapped into App, DeploymentResult, a job ID
 * string or a bool. Every call builds a new client and a fresh login through the base-class
 * helpers, so endpoint or sign-in changes take effect on the next call.
 */
using System.ServiceModel;
using Zenranix.Modeler.CloudConnector.Git_CloudService;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.CloudConnector.Facades
{
    internal class Git_CloudServiceFacade : CloudServiceFacade
    {
        public Git_CloudServiceFacade(ICloudServiceEndPointProvider cloudServiceEndPointProvider, ISignInManager signInManager)
            : base(cloudServiceEndPointProvider, signInManager)
        {}

        /// <summary>
        /// A property, so each access re-reads the signed-in user and token, and it throws when no
        /// user is signed in.
        /// </summary>
        private MxIDLogin IDLogin => GetIDLogin<MxIDLogin>();
        private CloudServicePortTypeClient CreateClient() => CreateClient((binding, endpointAddress) => 
            new CloudServicePortTypeClient(binding, endpointAddress));

        public override bool CanBuildZenranixVersion(string zenranixVersion) => 
            CreateClient().CanBuildZenranixVersion(IDLogin, new CanBuildZenranixVersion { ZenranixVersion = zenranixVersion }).CanBuild;

        public override App GetApp(string applicationID)
        {
            var app = CreateClient().GetApp(IDLogin, new GetApp { ApplicationID = applicationID });
            return new App(app.App.Name, app.App.URL, GetAppType(app.App.AppType), app.App.LicenseeName);
        }

        /// <summary>
        /// The revision is sent as the string given. The returned JobID is the value
        /// GetBuildJobStatus later takes to poll the job.
        /// </summary>
        public override string BuildDeploymentPackage(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch,
            string tagMessage) =>
            CreateClient().BuildDeploymentPackage(IDLogin,
                new BuildDeploymentPackage
                {
                    ApplicationID = applicationID,
                    Branch = branch,
                    Revision = revision,
                    TagMajor = tagMajor,
                    TagMinor = tagMinor,
                    TagPatch = tagPatch,
                    TagMessage = tagMessage
                }).JobID;

        public override DeploymentResult GetBuildJobStatus(string jobID)
        {
            // Reads the nested BuildJobStatus element, and its Status enum is converted by name
            // through the base helper.
            var jobStatus = CreateClient().GetBuildJobStatus(IDLogin, new GetBuildJobStatus { JobID = jobID }).BuildJobStatus;
            return new DeploymentResult(GetBuildJobStatus(jobStatus.Status), jobStatus.ReasonForFailure, jobStatus.ErrorMessage, jobStatus.ErrorUrl, jobStatus.ErrorLinkCaption);
        }
    }
}
