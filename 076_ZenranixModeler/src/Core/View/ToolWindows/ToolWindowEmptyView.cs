/*
 * Provides the panel a tool window shows when it has nothing to display. It is bound to an
 * IToolWindowEmptyViewModel data context, is visible while IsEmpty is true, and its label shows
 * the localized EmptyText.
 */
using Eto.Drawing;
using Eto.Forms;
using static Eto.Forms.BindableExtensions;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolWindowEmptyView : Panel
	{
		public ToolWindowEmptyView()
		{
			Style = ToolWindowStyling.TOOL_WINDOW_DISABLED_PANEL_STYLE;

			var label = new Label
			{
				Style = ToolWindowStyling.TOOL_WINDOW_DISABLED_LABEL_STYLE
			};
			label.BindDataContext(l => l.Text, (IToolWindowEmptyViewModel vm) => vm.EmptyText.LocalizedValue);

			this.BindDataContext(view => view.Visible, (IToolWindowEmptyViewModel vm) => vm.IsEmpty);

			Content = label;
		}
	}
}
