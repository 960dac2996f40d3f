/*
 * Defines the hidden command-line flag enable-data-hub, described as enabling Data Hub, which
 * takes no value.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    public class DataHubOption : IOptionDefinition
    {
        public string Name => "enable-data-hub";
        public string Description => "Enable Data Hub";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
