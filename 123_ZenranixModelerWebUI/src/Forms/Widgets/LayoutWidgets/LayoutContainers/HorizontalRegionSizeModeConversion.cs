/*
 * A one-time project conversion. It visits every scroll container region in the project's forms.
 * Left or right regions with the Auto size mode are switched to Pixels. Other regions, and left or
 * right regions with another mode, stay unchanged.
 */
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
    internal class HorizontalRegionSizeModeConversion : OneTimeConversionBase
    {
        /// <summary>
        /// The name that identifies this conversion.
        /// </summary>
        public override string Name { get { return "HorizontalRegionSizeModeConversion"; } }
        public override void Convert(IProject project)
        {
            foreach (FormBase doc in project.GetDocuments<FormBase>(false, true))
                foreach (ScrollContainerRegion region in doc.GetAllStorageObjects<ScrollContainerRegion>())
                {
                    var position = region.Position;
                    // Top, bottom and other positions are skipped.
                    if (position == RegionPosition.Left || position == RegionPosition.Right)
                    {
                        if (region.SizeMode == SizeMode.Auto)
                        {
                            region.SizeMode = SizeMode.Pixels;
                        }
                    }
                }
        }
    }
}
