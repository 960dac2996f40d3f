/*
 * Defines a hidden command-line flag, "enable-run-active-flow", that takes no value and enables
 * running flows from the modeler.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Microflows.Debugger
{
    [Service]
    public class EnableRunActiveFlowOption : IOptionDefinition
    {
        public string Name { get { return "enable-run-active-flow"; } }
        public string Description { get { return "Enable running flows from Studio Pro."; } }
        public bool TakesValue { get { return false; } }
        public bool IsHidden { get { return true; } }
    }
}
