/*
 * One-time conversion that runs FixIDs on every Button in the project and then, in a second pass,
 * on every ControlBarButton.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
    internal class FixButtonTooltipTextIDsConversion: OneTimeConversionBase
    {
        public override string Name
        {
            get { return "FixButtonTooltipTextIDsConversion"; }
        }

        public override void Convert(IProject project)
        {
            foreach (var button in project.GetAllStorageObjects<Button>())
            {
                FixIDs(button);
            }

            foreach (var button in project.GetAllStorageObjects<ControlBarButton>())
            {
                FixIDs(button);
            }
        }
    }
}
