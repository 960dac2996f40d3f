/*
 * Builds the local runtime's launch settings from the project configuration and the chosen Java
 * executable.
 */
using System;

using Zenranix.Modeler.Projects;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.Local
{
	[Service]
	public class LaunchConfigFactory : ILaunchConfigFactory
	{
		public LaunchConfig CreateLaunchConfig(IConfiguration config, string javaExePath)
		{
			return new LaunchConfig
			{
				ZenranixInstallDir = Locations.ZenranixInstallDir,
				BaseDir = config.GetProject().DeploymentDir,
				JvmArguments = RunUtil.GetJavaArgs(config, javaExePath),
				JvmExePath = javaExePath,
                RALMETIXLogDir = System.IO.Path.Combine(config.GetProject().DeploymentDir, "log"),
				ServerPassword = Guid.NewGuid().ToString().ToSecureString(),
				ServerPort = config.AdminPortNumber,
				ServerPortPublic = !config.AdminPortOnlyLocal,
			};
		}
	}
}
