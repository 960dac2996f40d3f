/*
 * Widget view that can be moved, deleted, copied and grown vertically, and exposes its widget, a
 * copy of itself, and whether it is block-level.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public interface IWidgetView:IMoveableView, IDeletableView, ICopyable, IDeletable, ICanGrowVertically, IHasElement
	{
		Widget Widget { get; }
		IWidgetView GetCopy();
		bool IsBlockLevelElement { get; }
  }
}
