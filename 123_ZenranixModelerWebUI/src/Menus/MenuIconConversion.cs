/*
 * Turns the old image of each menu item into an image icon, then calls FixIDs on every menu item
 * collection once all icons exist.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Menus
{
	internal class MenuIconConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get { return "MenuIconConversion"; }
		}

		public override void Convert(IProject project)
		{
			foreach (var item in project.GetAllStorageObjects<MenuItem>())
			{
				// move image to icon
				if (item.OldImageId != null)
				{
					item.Icon = new ImageIcon(item, item.OldImageId);
					// Clearing the old ID leaves the icon as the only image reference on the item.
					item.OldImageId = null;
				}
			}

			project.GetAllStorageObjects<MenuItemCollection>().ForEach(FixIDs);
		}
	}
}
