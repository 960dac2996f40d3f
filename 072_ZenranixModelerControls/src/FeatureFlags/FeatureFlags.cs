/*
 * Exposes feature flags read from command-line options; when the option provider resolves to null,
 * ExpandTreeColumn is false.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.FeatureFlags
{
    public static class FeatureFlags
    {
        private static IOptionProvider OptionProvider => ServiceLocator.ObsoleteResolve<IOptionProvider>();
        public static bool ExpandTreeColumn => OptionProvider?.Options.IsOptionSpecified<ExpandTreeColumnOption>() ?? false;
    }
}
