/*
 * Shows a tag's caption as a link and raises OnClick with that tag when the caption is clicked, if
 * anyone has subscribed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class TagLinkItem : UserControl
	{
		private readonly MxTag tag;

		public event Action<MxTag> OnClick;

		public TagLinkItem(MxTag tag)
		{
			InitializeComponent();

			this.tag = tag;
			txtName.Text = tag.Caption;
		}

		private void txtName_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (OnClick != null)
			{
				OnClick(tag);
			}
		}
	}
}
