using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.ComparisonSearchFields;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.DropDownSearchFields;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars
{
	/// <summary>
	/// Canvas view of a grid's search bar: its search fields stand left to right, and fields of the
	/// kinds a search bar offers (comparison, drop-down) can be dropped on it.
	/// </summary>
	public class SearchBarView : ButtonBarView<SearchBar>
	{
		private static readonly ItemType[] itemTypes =
		{
			ItemType.Create<ComparisonSearchField, ComparisonSearchFieldView, SearchBar, SearchBarView>(
				"Comparison", searchBar => new ComparisonSearchField(searchBar, LanguageCodeOf(searchBar)), (view, field) => new ComparisonSearchFieldView(view, field)),
			ItemType.Create<DropDownSearchField, DropDownSearchFieldView, SearchBar, SearchBarView>(
				"Drop-down", searchBar => new DropDownSearchField(searchBar, LanguageCodeOf(searchBar)), (view, field) => new DropDownSearchFieldView(view, field)),
		};

		public SearchBarView(IFormsContainerView container, SearchBar searchBar)
			: base(container, searchBar)
		{
		}

		public override string ItemName => "search field";

		public override IEnumerable<ItemType> GetAllowedItemTypes()
		{
			return itemTypes;
		}

		/// <summary>
		/// A new field is captioned in the language the project is edited in.
		/// </summary>
		private static string LanguageCodeOf(SearchBar searchBar)
		{
			return searchBar.GetProject().Settings.LanguageSettings.ActiveLanguage.Code;
		}
	}
}
