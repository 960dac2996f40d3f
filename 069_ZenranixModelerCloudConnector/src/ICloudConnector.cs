namespace Zenranix.Modeler.CloudConnector
{
    public interface ICloudConnector
    {
        bool CanBuildZenranixVersion(string zenranixVersion);

        IApp GetApp(string applicationID);

        /// <summary>
        /// Starts a deployment.
        /// </summary>
        /// <returns>The ID of the deployment - used for polling the status of the deployment.</returns>
        string StartDeployment(string applicationID, string branch, string revision, long tagMajor, long tagMinor, long tagPatch, string tagMessage);

        /// <summary>
        /// Takes the ID that StartDeployment returned. Call it repeatedly to poll the deployment's
        /// progress.
        /// </summary>
        IDeploymentResult GetDeploymentResult(string jobID);
    }
}
