/*
 * Defines a hidden command-line flag that takes no value, offered as a service implementing
 * IOptionDefinition.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Export.Web
{
    [Service]
    public class ModernWebClientOption : IOptionDefinition
    {
        public string Name => "modern-web-client";

        public string Description => "Deploy the modern web client version";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
