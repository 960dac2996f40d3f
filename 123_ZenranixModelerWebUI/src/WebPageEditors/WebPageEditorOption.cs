/*
 * Defines a hidden command-line switch, "web-editor", that takes no value and turns on the
 * web-based page editor.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    [Service]
    class WebPageEditorOption : IOptionDefinition
    {
        public string Name
        {
            get { return "web-editor"; }
        }

        public string Description
        {
            get { return "Use experimental web-based wysiwyg editor"; }
        }

        public bool TakesValue
        {
            get { return false; }
        }

        public bool IsHidden
        {
            get { return true; }
        }
    }
}
