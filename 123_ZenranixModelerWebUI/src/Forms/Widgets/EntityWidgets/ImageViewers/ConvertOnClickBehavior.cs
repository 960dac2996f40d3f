/*
 * A one-time conversion that moves dynamic image viewers from legacy on-click microflow settings
 * to an on-click behavior object. Viewers without old settings keep their current behavior.
 * Settings that name no microflow become OnClickNothing. Otherwise an OnClickMicroflow takes over
 * the existing settings object.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
    class ConvertOnClickBehavior : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ConvertOnClickBehavior"; }
        }

        public override void Convert(IProject project)
        {
            foreach (DynamicImageViewer dynamicImageViewer in project.GetAllStorageObjects<DynamicImageViewer>())
            {
                if (dynamicImageViewer.OldOnClickMicroflowSettings != null)
                {
                    if (dynamicImageViewer.OldOnClickMicroflowSettings.MicroflowId == null)
                    {
                        dynamicImageViewer.OnClickBehavior = new OnClickNothing(dynamicImageViewer);
                    }
                    else
                    {
                        var onClickMicroflow = new OnClickMicroflow(dynamicImageViewer);
                        dynamicImageViewer.OnClickBehavior = onClickMicroflow;
                        onClickMicroflow.MicroflowSettings = dynamicImageViewer.OldOnClickMicroflowSettings;
                    }
                }

                // Runs for every dynamic image viewer in the project, whether or not it was
                // converted.
                FixIDs(dynamicImageViewer);
            }
        }
    }
}
