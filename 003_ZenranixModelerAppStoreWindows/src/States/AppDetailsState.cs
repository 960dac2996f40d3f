/*
 * Page state for one app given by appId; its AppDetails control is built on first display. The
 * constructor never sets a privacy type, so it keeps the enum's default value.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class AppDetailsState : AppStoreState
	{
		private readonly string appId;

		public AppDetailsState(AppStoreGuiManager guiManager, string appId)
			: base(guiManager)
		{
            this.appId = appId;
		}

		protected override UserControl CreateContentControl()
		{
			return new AppDetails(GuiManager, appId);
		}
	}
}
