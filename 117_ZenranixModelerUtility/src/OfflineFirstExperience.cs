/*
 * Decides once, when constructed, whether offline first is on; either a true config setting or the
 * command-line switch turns it on.
 */
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Utility
{
    [Service]
    internal class OfflineFirstExperience : IOfflineFirstExperience
    {
        public OfflineFirstExperience(IOptionProvider optionProvider, IConfigurationProvider configurationProvider)
        {
            // A missing or unparsable setting makes TryParse fail and leaves value false, so only
            // a parsed "true" counts.
            var isCfgSwitchedOn = bool.TryParse(configurationProvider.GetSetting("EnableOfflineFirstExperience"), out var value);
            var isOptionSpecified = optionProvider.Options.IsOptionSpecified<EnableOfflineFirstExperienceOption>();

            Enabled = (isCfgSwitchedOn && value) || isOptionSpecified;
        }

        public bool Enabled { get; }
    }
}
