/*
 * Holds one layout option, whether labels sit above edit controls; it starts false.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    [OldStyle("FormsControl doesn't need this config to Init")]
    public class FormsControlConfig
    {
        public FormsControlConfig()
        {
            LabelsAboveEditControls = false;
        }

        public bool LabelsAboveEditControls { get; set; }
    }
}
