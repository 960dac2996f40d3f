/*
 * Creates a DeploymentProcessBuilder for a given project, handing it the Java location provider,
 * startup info provider, worker collection and file system plugin registry that were passed to
 * this factory's constructor. Only the project differs between builders, so every builder shares
 * the same worker instances.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment
{
    [Service]
    internal class DeploymentProcessBuilderFactory : IDeploymentProcessBuilderFactory
    {
        private readonly IJavaLocationProvider javaLocationProvider;
        private readonly IStartupInfoProvider startupInfoProvider;
        private readonly IEnumerable<IDeploymentWorker> deploymentWorkers;
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

        public DeploymentProcessBuilderFactory(IJavaLocationProvider javaLocationProvider, 
            IStartupInfoProvider startupInfoProvider,
            IEnumerable<IDeploymentWorker> deploymentWorkers,
            IFileSystemPluginRegistry fileSystemPluginRegistry)
        {
            this.javaLocationProvider = javaLocationProvider;
            this.startupInfoProvider = startupInfoProvider;
            this.deploymentWorkers = deploymentWorkers;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
        }

        /// <summary>
        /// A new builder is created on every call; nothing is cached per project.
        /// </summary>
        public IDeploymentProcessBuilder CreateProcessBuilder(IProject project)
        {
            return new DeploymentProcessBuilder(project, this.javaLocationProvider, this.startupInfoProvider, this.deploymentWorkers, this.fileSystemPluginRegistry);
        }
    }
}
