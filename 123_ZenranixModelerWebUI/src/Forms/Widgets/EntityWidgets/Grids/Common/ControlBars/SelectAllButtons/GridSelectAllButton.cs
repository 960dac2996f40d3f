/*
 * Grid control bar button that selects rows, with an undo-aware SelectionType choosing between the
 * current page and all rows. GridFunction maps that choice to the function name the button
 * reports. Captions are set only when the button is created with init true.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectAllButtons
{
	/// <summary>
	/// The grid control bar button that selects the rows of the current page, or all rows of the grid.
	/// </summary>
	[ModelClass("Forms", "GridSelectAllButton", SdkName = "Pages$GridSelectAllButton")]
	public sealed class GridSelectAllButton : GridControlBarButton
	{
		private GridSelectAllButton(IControlBar container) : base(container)
		{
			// The field is created in the private constructor, so every public path has it before
			// InitCaption runs. A new button selects the page.
			_selectionType = new UndoAware<SelectionType>(this, SelectionType.SelectPage);
		}

		public GridSelectAllButton(GridControlBar container, bool init) : this(container)
		{
			// With init false the caption stays as the base sets it.
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Select all", "Alles selecteren"));
		}

		/// <summary>
		/// Declared below the constructor but assigned in it; readonly allows that.
		/// </summary>
		private readonly UndoAware<SelectionType> _selectionType;

		[ModelProperty("SelectionType", RetentionType.Persistent, SdkName = "selectionType", IsPublic = true)]
		public SelectionType SelectionType
		{
			get { return _selectionType.Value; }
			set { _selectionType.Value = value; }
		}

		/// <summary>
		/// Only SelectAll maps to "SelectAll"; every other SelectionType value, including the
		/// default SelectPage, gives "SelectPage".
		/// </summary>
		protected override string GridFunction => SelectionType == SelectionType.SelectAll ? "SelectAll" : "SelectPage";

		/// <summary>
		/// Selecting rows does not itself need a prior selection.
		/// </summary>
		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "selectAllButton";

		public override string GetHelpPageName() => "select-all-button";
	}
}
