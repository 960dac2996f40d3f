/*
 * Grid control bar button whose grid function is ToggleSearch. One constructor sets its captions
 * only when init is true, and the other always writes a single caption in a given language.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SearchButtons
{
	/// <summary>
	/// The grid control bar button that opens and closes the grid's foldable search bar.
	/// </summary>
	[ModelClass("Forms", "GridSearchButton", SdkName = "Pages$GridSearchButton")]
	public sealed class GridSearchButton : GridControlBarButton
	{
		private GridSearchButton(IControlBar container) : base(container)
		{
		}

		public GridSearchButton(GridControlBar container, bool init) : this(container)
		{
			// init false leaves the caption as the base creates it.
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Search", "Zoeken"));
		}

		/// <summary>
		/// Unlike the init constructor, this one always runs and sets "Search" only for
		/// languageCode.
		/// </summary>
		public GridSearchButton(GridControlBar container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => Caption.Set(languageCode, "Search"));
		}

		protected override string GridFunction => "ToggleSearch";

		/// <summary>
		/// Toggling the search bar does not need any row to be selected.
		/// </summary>
		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "searchButton";

		public override string GetHelpPageName() => "search-button";
	}
}
