/*
 * Declares a hidden command-line switch, enable-odata, which takes no value and is registered as a
 * service. Its description says it turns on the OData feature.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class EnableOdataOption : IOptionDefinition
    {
        public string Name
        {
            get { return "enable-odata"; }
        }

        public string Description
        {
            get { return "Enable OData feature."; }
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
