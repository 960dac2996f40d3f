/*
 * Defines enable-view-mode as a hidden command-line switch that takes no value, for the
 * experimental web-based page view mode, and registers it as a service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI {
    [Service]
    internal class EnablePageEditorViewMode : IOptionDefinition {
        public string Name => "enable-view-mode";
        public string Description => "Use experimental web-based view mode";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
