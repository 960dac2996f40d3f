/*
 * Defines the hidden enable-helion flag, which takes no value; its presence selects the Helion
 * distribution unless enable-cf is also given.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    [Service]
    internal class EnableHelionOption : IOptionDefinition
    {
        #region IOptionDefinition

        public string Name { get { return "enable-helion"; } }
        public string Description { get { return "Enable HP Helion integration."; } }
        public bool TakesValue { get { return false; } }
        public bool IsHidden { get { return true; } }

        #endregion
    }
}
