/*
 * Grid control bar button whose grid function is DeselectAll; it sets up its two captions only
 * when created with init true.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeselectAllButtons
{
	/// <summary>
	/// The grid control bar button that clears the selection of the grid.
	/// </summary>
	[ModelClass("Forms", "GridDeselectAllButton", SdkName = "Pages$GridDeselectAllButton")]
	public sealed class GridDeselectAllButton : GridControlBarButton
	{
		/// <summary>
		/// The private constructor accepts any IControlBar; the public one requires a
		/// GridControlBar.
		/// </summary>
		private GridDeselectAllButton(IControlBar container) : base(container)
		{
		}

		public GridDeselectAllButton(GridControlBar container, bool init) : this(container)
		{
			// With init false the caption is left as the base class creates it; with init true
			// InitCaption receives both caption strings inside UndoManager.JustDo.
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Deselect all", "Alles deselecteren"));
		}

		protected override string GridFunction => "DeselectAll";

		/// <summary>
		/// The button is not tied to selected rows, even though it clears the selection.
		/// </summary>
		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "deselectAllButton";

		public override string GetHelpPageName() => "deselect-all-button";
	}
}
