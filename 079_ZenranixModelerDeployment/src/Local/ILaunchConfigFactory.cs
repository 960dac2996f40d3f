/*
 * Builds a launch configuration from a run configuration and a Java executable path.
 */
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment.Local
{
    public interface ILaunchConfigFactory
    {
        LaunchConfig CreateLaunchConfig(IConfiguration config, string javaExePath);
    }
}
