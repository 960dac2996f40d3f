/*
 * Declares a command-line option definition for enabling selective sync in nanoflows, flagged
 * hidden and marked with the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.MicroflowActions.SynchronizeActions
{
    [Service]
    public class EnableSelectiveSyncOption : IOptionDefinition
    {
        public string Name => "enable-selective-sync";

        public string Description => "Enable usage of selective sync in nanoflows.";

        /// <summary>
        /// The option is a bare flag and is given with no value after its name.
        /// </summary>
        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
