/*
 * Page state for one publisher, given by publisher type and number, which are passed unchanged to
 * a PublisherDetails control built on first display. It never sets a privacy type, so it keeps the
 * enum's default value.
 */
using System.Windows.Controls;

using Zenranix.Modeler.AppStore.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.AppStore.Windows.States
{
	public class PublisherDetailsState : AppStoreState
	{
        private readonly PublisherType publisherType;
        private readonly long publisherNumber;

		public PublisherDetailsState(AppStoreGuiManager guiManager, PublisherType publisherType, long publisherNumber)
			: base(guiManager)
		{
			this.publisherType = publisherType;
            this.publisherNumber = publisherNumber;
		}

		protected override UserControl CreateContentControl()
		{
			return new PublisherDetails(GuiManager, publisherType, publisherNumber);
		}
	}
}
