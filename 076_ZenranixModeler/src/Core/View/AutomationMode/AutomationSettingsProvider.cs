/*
 * Decides once, at construction, whether automation mode is on, and the result stays fixed for the
 * object's lifetime.
 */
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.AutomationMode
{
    [Service]
    internal class AutomationSettingsProvider : IAutomationSettingsProvider
    {
        public AutomationSettingsProvider(IOptionProvider optionProvider, IDevSettingsProvider devSettingsProvider)
        {
            // Either the flag or MX_AUTOMATION_MODE set to true turns the mode on. Case is
            // ignored, so TRUE matches too. An unset variable gives null, and the comparison is
            // then false without throwing.
            this.IsAutomationModeEnabled = optionProvider.Options.IsOptionSpecified<AutomationModeOption>()
                || Environment.GetEnvironmentVariable("MX_AUTOMATION_MODE")?.ToLower() == "true";
        }

        public bool IsAutomationModeEnabled { get; }
    }
}
