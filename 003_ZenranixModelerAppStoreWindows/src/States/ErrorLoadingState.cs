/*
 * Page state that EnterState shows instead of the requested page when sign-in fails; it displays
 * an ErrorLoading control.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class ErrorLoadingState : AppStoreState
	{
		public ErrorLoadingState(AppStoreGuiManager guiManager)
			: base(guiManager)
		{
		}

		protected override UserControl CreateContentControl()
		{
			return new ErrorLoading();
		}
	}
}
