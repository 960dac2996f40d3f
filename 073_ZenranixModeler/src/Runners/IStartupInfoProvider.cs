/*
 * Derives the StartupInfo for running the given project under the given configuration.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Runners
{
    public interface IStartupInfoProvider
    {
        StartupInfo GetStartupInfo(IProject project, IConfiguration configuration);
    }
}
