/*
 * Defines the hidden enable-pivotal flag, which takes no value; it selects Pivotal only when
 * neither enable-cf nor enable-helion is given.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Deployment.CloudFoundry
{
    [Service]
    internal class EnablePivotalOption : IOptionDefinition
    {
        #region IOptionDefinition

        public string Name { get { return "enable-pivotal"; } }
        public string Description { get { return "Enable Pivotal integration."; } }
        public bool TakesValue { get { return false; } }
        public bool IsHidden { get { return true; } }

        #endregion
    }
}
