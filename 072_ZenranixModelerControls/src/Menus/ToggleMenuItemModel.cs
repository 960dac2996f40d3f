using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
	/// <summary>
	/// Check menu item whose action and checked state can both be changed after construction.
	/// </summary>
	public class ToggleMenuItemModel : MenuItemModel
	{
		private Action<bool> action;

		public ToggleMenuItemModel(
			LocalizableString text,
			Action<bool> action = null,
			Image icon = null,
			Keys shortcut = Keys.None,
			bool enabled = true,
			bool @checked = false)
			: base(text, icon, shortcut, enabled)
		{
			Action = action;
			Checked = @checked;
		}
		
		public new Action<bool> Action
		{
			get => action;
			// Every assignment goes through CreateMenuAction, including those made after
			// construction.
			set => action = CreateMenuAction(value);
		}

		public bool Checked { get; set; }
	}
}
