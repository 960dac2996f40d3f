/*
 * Declares the hidden command-line switch enable-plugin-widgets, which takes no value and is
 * registered through the Service attribute.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    [Service]
    public class EnablePluginWidgetsOption : IOptionDefinition
    {
        public string Name => "enable-plugin-widgets";
        public string Description => "Enable reading plug-in widgets";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
