/*
 * Supplies the fixed texts for the update choice; GroupText carries a {0} placeholder.
 */
namespace Zenranix.Modeler.Integration.View
{
    public class UpdateSwitchSpecInfo : ISwitchSpecInfo
    {
        public string Title => "Update...";
        public string GroupName => "Update";
        public string GroupText => "Update to the version currently on '{0}'.";
    }

}
