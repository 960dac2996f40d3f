using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    /// <summary>
    /// A hidden switch that takes no value: when present on the command line, the page editor
    /// allows its browser's developer tools and the JavaScript console panel is available.
    /// </summary>
    [Service]
    public class PageEditorDeveloperViewMode : IOptionDefinition
    {
        public string Name => "page-editor-developer-view-mode";
        public string Description => "Allows the developer tools of the page editor and shows the JavaScript console of pluggable widgets.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
