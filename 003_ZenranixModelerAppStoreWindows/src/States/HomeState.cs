/*
 * Home page state carrying the privacy type it was opened with. Changing the privacy type also
 * refreshes the Home control, which forces the control to be created if it does not yet exist.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class HomeState : AppStoreState
	{
		public HomeState(AppStoreGuiManager guiManager, PrivacyType privacyType)
			: base(guiManager)
		{
			this.privacyType = privacyType;
		}

		protected override UserControl CreateContentControl()
		{
			return new Home(GuiManager, PrivacyType);
		}

		public override void SetPrivacyType(PrivacyType privacyType)
		{
			base.SetPrivacyType(privacyType);
			((Home)ContentControl).RefreshPrivacyType(privacyType);
		}
	}
}
