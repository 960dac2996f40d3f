/*
 * Holds two display options, labels above edit controls and always-visible validation icons, both
 * off by default.
 */
namespace Zenranix.Modeler.Utility.Forms
{
    [OldStyle("FormsControl doesn't need this config to Init")]
    public class FormsControlConfig
    {
        public FormsControlConfig()
        {
            LabelsAboveEditControls = false;
            AlwaysShowValidationIcons = false;
        }

        public bool LabelsAboveEditControls { get; set; }

        public bool AlwaysShowValidationIcons { get; set; }
    }
}
