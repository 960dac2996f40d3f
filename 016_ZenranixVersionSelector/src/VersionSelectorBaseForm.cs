/*
 * Gives every version selector dialog a shared frame: a fixed title, a banner showing the
 * subclass's HeaderText, and a light panel to which the subclass adds its own controls through
 * CollectFormControls. Closing the dialog raises the Closed event for any listeners.
 */
using System;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.VersionSelector
{
	internal abstract class VersionSelectorBaseForm : DefaultFormSpec
	{
		public event Action Closed;

		public override string Title => "Zenranix Version Selector";

		protected abstract string HeaderText { get; }

		public override void OnClosed()
		{
			Closed?.Invoke();
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			AddBanner(grp);

			// Subclasses receive the inner panel, so their controls sit inside these margins.
			var pane = grp.AddTable().Margin(6, 16, 12, 16)
				.AddColumn(100)
				.AddPanel().BackColor(ColorScheme.Background.Light);
			CollectFormControls(pane, uiForm);
		}

		private void AddBanner(IGroup grp)
		{
			grp
				.AddPanel().Padding(4).Margin(0, 0, 12, 0).BackColor(ColorScheme.Background.Banner).BorderWidth(0)
				.AddLabel(HeaderText).FontSize(FontSize.Larger).TextColor(ColorScheme.Text.Light);
		}

		protected abstract void CollectFormControls(IGroup grp, IUIFrameworkForm uiForm);
	}
}
