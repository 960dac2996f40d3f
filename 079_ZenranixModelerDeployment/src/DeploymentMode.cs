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
        ExportModel,
        /// <summary>A run that only collects the runtime operations; the runtime operations worker (125) keeps what it collected in it.</summary>
        RuntimeOperations
    }
}
