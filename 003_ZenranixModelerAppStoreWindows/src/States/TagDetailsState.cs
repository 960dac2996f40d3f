/*
 * Page state for one tag, passed to a TagDetails control that is built on first display and then
 * reused for back and forward navigation.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class TagDetailsState: AppStoreState
	{
		private readonly MxTag tag;

		public TagDetailsState(AppStoreGuiManager guiManager, MxTag tag)
			: base(guiManager)
		{
			this.tag = tag;
		}

		protected override UserControl CreateContentControl()
		{
			return new TagDetails(GuiManager, tag);
		}
	}
}
