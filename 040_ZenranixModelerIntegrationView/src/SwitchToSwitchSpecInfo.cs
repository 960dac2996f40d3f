/*
 * Supplies the fixed title and group texts for the switch choice.
 */
namespace Zenranix.Modeler.Integration.View
{
    public class SwitchToSwitchSpecInfo : ISwitchSpecInfo
    {
        public string Title => "Switch...";
        public string GroupName => "Switch";
        public string GroupText => "Switch to a version of the service on a specific environment.";
    }
}
