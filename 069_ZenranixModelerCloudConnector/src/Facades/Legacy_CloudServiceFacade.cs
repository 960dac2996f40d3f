/*
 * Implements the cloud-service facade against the CloudService generated client. Each override
 * sends one SOAP request with freshly built credentials and maps the reply into the shared App,
 * DeploymentResult, job ID or bool results. The one conversion beyond copying fields is the
 * revision, which this contract carries as a number.
 */
using System.ServiceModel;
using Zenranix.Modeler.CloudConnector.CloudService;
using Zenranix.Modeler.UserManagement;

namespace Zenranix.Modeler.CloudConnector.Facades
{
    internal class Legacy_CloudServiceFacade : CloudServiceFacade
    {
        public Legacy_CloudServiceFacade(ICloudServiceEndPointProvider cloudServiceEndPointProvider, ISignInManager signInManager)
            : base(cloudServiceEndPointProvider, signInManager)
        {}

        private MxIDLogin IDLogin => GetIDLogin<MxIDLogin>();
        private CloudServicePortTypeClient CreateClient() => CreateClient((binding, endpointAddress) => 
            new CloudServicePortTypeClient(binding, endpointAddress));

        public override bool CanBuildZenranixVersion(string zenranixVersion) => 
            CreateClient().CanBuildZenranixVersion(IDLogin, new CanBuildZenranixVersion { ZenranixVersion = zenranixVersion }).CanBuild;

        public override App GetApp(string applicationID)
        {
            var app = CreateClient().GetApp(IDLogin, new GetApp { ApplicationID = applicationID });
            // The GetAppResponseAppAppType values Licensed, Unlicensed and Sandbox are mapped by
            // name into AppType.
            return new App(app.App.Name, app.App.URL, GetAppType(app.App.AppType), app.App.LicenseeName);
        }

        public override string BuildDeploymentPackage(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch,
            string tagMessage) =>
            CreateClient().BuildDeploymentPackage(IDLogin,
                new BuildDeploymentPackage
                {
                    ApplicationID = applicationID,
                    Branch = branch,
                    Revision = long.Parse(revision),
                    TagMajor = tagMajor,
                    TagMinor = tagMinor,
                    TagPatch = tagPatch,
                    TagMessage = tagMessage
                }).JobID;

        public override DeploymentResult GetBuildJobStatus(string jobID)
        {
            var jobStatus = CreateClient().GetBuildJobStatus(IDLogin, new GetBuildJobStatus { JobID = jobID }).BuildJobStatus;
            // Status can be Queued, Building, Succeeded, Failed, Uploading or Deployed, and each
            // is converted by name into BuildJobStatus.
            return new DeploymentResult(GetBuildJobStatus(jobStatus.Status), jobStatus.ReasonForFailure, jobStatus.ErrorMessage, jobStatus.ErrorUrl, jobStatus.ErrorLinkCaption);
        }
    }
}
