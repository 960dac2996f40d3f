using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	/// <summary>
	/// The part of a grid data source's form for its search bar: when the search bar shows, and
	/// whether the grid waits for a search before it shows objects.
	/// </summary>
	public class SearchBarFormPart
	{
		private readonly SearchBar searchBar;

		public SearchBarFormPart(SearchBar searchBar)
		{
			this.searchBar = searchBar;
		}

		/// <summary>
		/// The defaults are those of a new search bar: shown with a button, initially closed, and
		/// not waiting for a search.
		/// </summary>
		public void CollectControls(IGroup grp)
		{
			grp.AddComboBoxEnum<SearchBarTypeEnum>("Show search bar")
				.Get(() => searchBar.Type)
				.Set(v => searchBar.Type = v)
				.DefaultValue(SearchBarTypeEnum.FoldableClosed);

			grp.AddRadioButtonsBool("Wait for search", "Yes", "No", false)
				.Get(() => searchBar.WaitForSearch)
				.Set(v => searchBar.WaitForSearch = v)
				.DefaultValue(false);
		}
	}
}
