/*
 * Declares a hidden, value-less command-line option, enable-odata-consume, registered as a service
 * and described as enabling Consumed OData Service.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal class EnableODataConsume : IOptionDefinition
    {
        public string Name => "enable-odata-consume";

        public string Description => "Enables Consumed OData Service.";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
