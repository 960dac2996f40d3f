/*
 * Defines the hidden, valueless command-line flag "enable-batch-conversion"; its description says
 * it enables a batch widget conversion option in the UI.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.WebUI.Deployment.Web
{
    [Service]
    public class EnableBatchConversionOption : IOptionDefinition
    {
        #region IOptionDefinition Members

        public string Name => "enable-batch-conversion";

        public string Description => "Enables batch widget conversion option in the UI";

        public bool TakesValue => false;

        public bool IsHidden => true;

        #endregion
    }
}
