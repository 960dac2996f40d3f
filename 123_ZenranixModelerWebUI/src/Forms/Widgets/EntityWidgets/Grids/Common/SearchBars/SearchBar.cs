using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	/// <summary>
	/// The search bar of a grid's data source: the search fields (its items) and how the bar is
	/// shown (never, always, or folded behind a search button).
	/// </summary>
	[ModelClass("Forms", "SearchBar", SdkName = "Pages$SearchBar")]
	public sealed class SearchBar : ControlBar<IFormsElementContainer>
	{
		private readonly UndoAware<SearchBarTypeEnum> _type;
		private readonly UndoAware<bool> _waitForSearch;

		public SearchBar(IFormsElementContainer container) : base(container)
		{
			_type = new UndoAware<SearchBarTypeEnum>(this, SearchBarTypeEnum.FoldableClosed);
			_waitForSearch = new UndoAware<bool>(this, false);
		}

		[ModelProperty("Type", RetentionType.Persistent, SdkName = "type", IsPublic = true)]
		public SearchBarTypeEnum Type
		{
			get { return _type.Value; }
			set { _type.Value = value; }
		}

		/// <summary>
		/// The grid shows no objects until the user has searched.
		/// </summary>
		[ModelProperty("WaitForSearch", RetentionType.Persistent, SdkName = "waitForSearch", IsPublic = true)]
		public bool WaitForSearch
		{
			get { return _waitForSearch.Value; }
			set { _waitForSearch.Value = value; }
		}

		public void ClearItems()
		{
			RemoveAll(_ => true);
		}

		public override string GetHelpPageName() => "search-bar";
	}
}
