/*
 * Registers the business events plugin as a service through the Service attribute; it adds nothing
 * to PluginBase beyond an empty public constructor.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents
{
    #region Plugin class

    [Service]
    public class BusinessEventsPlugin : PluginBase<BusinessEventsPlugin>
    {
        #region ctor
        public BusinessEventsPlugin()
        {
        }
        #endregion

    }
    #endregion
}
