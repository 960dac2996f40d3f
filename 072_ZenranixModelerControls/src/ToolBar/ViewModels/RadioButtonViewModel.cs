/*
 * Turns a toggle button into a radio button: running its command marks it checked, then runs the
 * optional action.
 */
using Eto.Drawing;
using Eto.Forms;
using System;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
	public class RadioButtonViewModel : ToggleButtonViewModel
	{
		public RadioButtonViewModel(
		  Image icon, string label, string toolTip, bool @checked, Action? action)
		  : base(icon, label, toolTip, @checked)
		{
			Command = new Command((s, e) =>
			{
				Checked = true;
				action?.Invoke();
			});
		}
	}
}
