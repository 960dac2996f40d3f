/*
 * Shows a tag's caption and raises OnClick with that tag when the caption is clicked, doing
 * nothing if no handler is attached.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Zenranix.Modeler.WindowsShell
{
	public partial class AppDetailsTag : UserControl
	{
		private MxTag tag;

		public AppDetailsTag(MxTag tag)
		{
			InitializeComponent();

			this.tag = tag;
			txtCaption.Text = tag.Caption;
		}

		private void txtName_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (OnClick != null)
				OnClick(tag);
		}

		public event Action<MxTag> OnClick;
	}
}
