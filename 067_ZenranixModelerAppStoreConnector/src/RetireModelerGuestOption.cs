/*
 * Declares a hidden command-line option named retire-modelerguest that takes no value and is
 * marked with the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.AppStoreConnector
{
    [Service]
    public class RetireModelerGuestOption : IOptionDefinition
    {
        public string Name => "retire-modelerguest";
        public string Description => "Use current user credentials instead of modeler guest";

        /// <summary>
        /// Returns false, so the option is a bare switch with no value.
        /// </summary>
        public bool TakesValue
        {
            get { return false; }
        }

        public bool IsHidden => true;
    }
}
