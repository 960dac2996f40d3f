/*
 * Declares a provider that builds StartupInfo for a given project, and an enum of the three run
 * targets: local, sandbox and Cloud Foundry.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.Util;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.Runners
{
    public interface IStartupInfoProvider
    {
        StartupInfo GetStartupInfo(IProject project);
    }

    public enum ProjectRunMode
    {
        Locally,
        Sandbox,
        CloudFoundry
    }
}
