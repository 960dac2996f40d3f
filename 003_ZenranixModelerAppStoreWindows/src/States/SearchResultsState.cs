/*
 * Page state for a search. The search string goes to the SearchResults control, while the privacy
 * type chosen at search time is stored for the toolbar and is not passed to the control.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class SearchResultsState : AppStoreState
	{
		private readonly string searchString;

		public SearchResultsState(AppStoreGuiManager guiManager, string searchString, PrivacyType privacyType)
			: base(guiManager)
		{
			this.searchString = searchString;
		    this.privacyType = privacyType;
		}

		protected override UserControl CreateContentControl()
		{
			return new SearchResults(GuiManager, searchString);
		}
	}
}
