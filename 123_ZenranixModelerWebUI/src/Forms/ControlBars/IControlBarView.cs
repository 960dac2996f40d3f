/*
 * Control bar container view that accepts drops, builds item views for bar items, and separates
 * the full set of item types from those currently allowed.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.ControlBars
{
	public interface IControlBarView : IFormsContainerView, IDropZone, IFormsView
	{
		IControlBarItemView CreateItemView(ControlBarItem makeCopy);
		IEnumerable<ItemType> GetAllItemTypes();
		IEnumerable<ItemType> GetAllowedItemTypes();
		IControlBar ControlBar { get; }
    string ItemName { get; }
  }
}
