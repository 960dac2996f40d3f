/*
 * Declares a hidden command-line switch that takes no value. The UI resources tasks check for it
 * before adding building block and page template actions.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Forms.Documents.Bases
{
    [Service]
    class EnableNativeUIResources : IOptionDefinition
    {
        public string Name
        {
            get
            {
                return "enable-native-ui-resources";
            }
        }

        public string Description
        {
            get
            {
                return "Enable native building block and page template documents";
            }
        }

        public bool TakesValue
        {
            get
            {
                // This is a presence-only flag: callers ask whether it was specified, never for a
                // value.
                return false;
            }
        }

        public bool IsHidden
        {
            get
            {
                return true;
            }
        }
    }
}
