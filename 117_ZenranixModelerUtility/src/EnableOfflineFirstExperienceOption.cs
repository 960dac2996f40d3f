/*
 * Defines a hidden command-line switch that takes no value; giving it alone is enough to turn on
 * the offline first experience.
 */
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Utility
{
    [Service]
    public class EnableOfflineFirstExperienceOption : IOptionDefinition
    {
        public string Name => "enable-offline-first-experience";
        public string Description => "Enable the offline first experience";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
