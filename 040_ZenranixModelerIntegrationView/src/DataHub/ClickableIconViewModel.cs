using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	/// <summary>
	/// An icon beside a service summary (in use, update available, service info): shown while
	/// Visible, with an optional tooltip; a click on an enabled icon runs the given action with the
	/// clicked control.
	/// </summary>
	public class ClickableIconViewModel : ViewModel
	{
		private readonly Action<Control> onClick;
		private bool visible;
		private string toolTip;

		public ClickableIconViewModel(Image icon, bool visible, bool enabled, string toolTip = null, Action<Control> onClick = null)
		{
			Icon = icon;
			this.visible = visible;
			Enabled = enabled;
			this.toolTip = toolTip;
			this.onClick = onClick;
		}

		public Image Icon { get; }

		public bool Enabled { get; }

		public bool Visible
		{
			get => visible;
			set => SetField(ref visible, value);
		}

		public string ToolTip
		{
			get => toolTip;
			set => SetField(ref toolTip, value);
		}

		public bool IsClickable => Enabled && onClick != null;

		public void Click(Control icon)
		{
			if (IsClickable)
				onClick(icon);
		}
	}
}
