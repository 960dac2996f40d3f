/*
 * Developer settings: a dev-mode flag, plus an impersonated version and an overridden DTAP
 * environment, each an Option and so possibly absent.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    public interface IDevSettingsProvider
    {
        bool IsDevModeEnabled { get; }

        Option<string> ImpersonatedVersion { get; }

        Option<DtapEnvironment> OverriddenDtapEnvironment { get; }
    }
}
