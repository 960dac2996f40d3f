/*
 * Shows a publisher name as a link and, on click, raises OnClick with the publisher type and id
 * passed to the constructor, leaving navigation to the subscriber.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStore.Windows;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class PublisherLinkItem : UserControl
	{
		private AppStoreGuiManager guiManager;
	    private readonly PublisherType publisherType;
	    private readonly long publisherId;

        /// <summary>
        /// AppOverviewItem subscribes to this to open the publisher details state.
        /// </summary>
        public event Action<PublisherType, long> OnClick;

		public PublisherLinkItem(AppStoreGuiManager guiManager, PublisherType publisherType, long publisherId, string name)
		{
			InitializeComponent();

			this.guiManager = guiManager;
		    this.publisherType = publisherType;
		    this.publisherId = publisherId;
			txtName.Text = name;
		}

		private void txtName_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (OnClick != null)
			{
                OnClick(publisherType, publisherId);
			}
		}
	}
}
