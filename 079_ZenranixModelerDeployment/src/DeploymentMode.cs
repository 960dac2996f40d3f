namespace Zenranix.Modeler.Deployment
{
    /// <see cref="DeploymentIdentifier.ToString" />
    public enum DeploymentMode
    {
        /// <summary>
        /// Mode of a deployment run; its names are used when a deployment identifier is turned into
        /// text.
        /// </summary>
        Clean,
        Deploy,
        Run,
        UpdateRunningProject,
        Package,
        ExportModel
    }
}
