/*
 * Defines the hidden, valueless command-line flag "ignore-unsupported-widgets", marked as a
 * service like the batch conversion flag beside it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Web
{
    [Service]
    public class IgnoreUnsupportedWidgetsOption : IOptionDefinition
    {
        #region IOptionDefinition Members

        public string Name => "ignore-unsupported-widgets";

        public string Description => "Ignore unsupported widgets";

        public bool TakesValue => false;

        public bool IsHidden => true;

        #endregion
    }
}
