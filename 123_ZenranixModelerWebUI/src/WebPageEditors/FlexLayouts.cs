/*
 * Describes a hidden command-line option, flex-layouts, a flag that takes no value; the class
 * supplies only the option's name, description and flags.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
    [Service]
    public class FlexLayouts : IOptionDefinition
    {
        public string Name
        {
            get { return "flex-layouts"; }
        }

        public string Description
        {
            get { return "Allows bootstrap 4 flex setting for layouts."; }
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
