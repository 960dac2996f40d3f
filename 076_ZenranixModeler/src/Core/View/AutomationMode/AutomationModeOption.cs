/*
 * Declares a hidden command-line flag, enable-automation-mode, that takes no value;
 * AutomationSettingsProvider checks only whether it was given.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.AutomationMode
{
    [Service]
    public class AutomationModeOption : IOptionDefinition
    {
        public const string NAME = "enable-automation-mode";

        public string Name => NAME;

        public string Description => "Enable automation mode.";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
