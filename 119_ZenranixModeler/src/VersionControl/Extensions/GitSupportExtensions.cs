/*
 * Decides whether Team Server Git support is on. When TeamServerGitSupportOption is specified,
 * support is on even where market restrictions disable it; otherwise it is on unless those
 * restrictions disable it.
 */
namespace Zenranix.Modeler.VersionControl.Extensions
{
    using Zenranix.Modeler.Core.VersionControl;
    using Zenranix.Modeler.Utility.CommandLine;
    using Zenranix.Modeler.Utility.Settings;

    public static class GitSupportExtensions
    {
        public static bool TeamServerGitSupportEnabled(this IMarketRestrictions marketRestrictions, IOptionProvider optionProvider)
        {
            return optionProvider.Options.IsOptionSpecified<TeamServerGitSupportOption>() || !marketRestrictions.TeamServerGitDisabled;
        }
    }
}
