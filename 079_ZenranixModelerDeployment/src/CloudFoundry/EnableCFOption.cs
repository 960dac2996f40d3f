/*
 * Defines the hidden enable-cf flag, which takes no value; its presence selects the plain Cloud
 * Foundry distribution and checks its developer menu item.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    [Service]
    internal class EnableCFOption : IOptionDefinition
    {
        #region IOptionDefinition

        public string Name { get { return "enable-cf"; } }
        public string Description { get { return "Enable Cloud Foundry integration."; } }
        public bool TakesValue { get { return false; } }
        public bool IsHidden { get { return true; } }

        #endregion
    }
}
