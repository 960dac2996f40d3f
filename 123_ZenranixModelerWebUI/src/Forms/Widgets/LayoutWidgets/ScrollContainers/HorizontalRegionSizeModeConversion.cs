/*
 * One-time project conversion that walks the FormBase documents the project returns and each
 * ScrollContainerRegion stored in them. For left and right regions whose SizeMode is stored as the
 * numeric value 0, it sets SizeMode to Pixels.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
    /// <summary>
    /// Converts horizontal region sizes without sizemode property [=0] to sizemode Pixels.
    /// </summary>
    internal class HorizontalRegionSizeModeConversion : IOneTimeConversion
	{
		public string Name
		{
			get { return "HorizontalRegionSizeModeConversion"; }
		}

		public void Convert(IProject project)
		{
			foreach (var layout in project.GetDocuments<FormBase>(false, true))
			{
				foreach (var region in layout.GetAllStorageObjects<ScrollContainerRegion>())
				{
					var position = region.Position;
					// Top and bottom regions keep their value; only horizontal regions have their
					// size mode changed.
					if (position == RegionPosition.Left || position == RegionPosition.Right)
					{
						// Default size mode set to 0
						if ((int) region.SizeMode == 0)
						{
							// Default size => Pixels
							region.SizeMode = SizeMode.Pixels;
						}
					}
				}
			}
		}
	}
}
