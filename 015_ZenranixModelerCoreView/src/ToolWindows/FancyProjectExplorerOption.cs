/*
 * Defines a hidden command-line option, enable-fancy-project-explorer, that takes no value and
 * carries the Service attribute, exposing its settings as fixed IOptionDefinition properties.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class FancyProjectExplorerOption : IOptionDefinition
    {
        public string Name => "enable-fancy-project-explorer";

        public string Description => "Enable cross-platform project explorer.";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
