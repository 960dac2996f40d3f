/*
 * Menu model for an on/off item; unlike the radio model, both its Checked state and its callback
 * can be changed after construction.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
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

		/// <summary>
		/// The form that also takes the WinForms-era icon; the menu shows the Eto icon only.
		/// </summary>
		public ToggleMenuItemModel(LocalizableString text, Action<bool> action, Image icon, System.Drawing.Image legacyIcon,
			System.Windows.Forms.Keys shortcut, bool enabled, bool @checked)
			: this(text, action, icon, KeysUtil.ConvertKeys(shortcut), enabled, @checked)
		{
		}
		
		/// <summary>
		/// Hides the base Action; every assignment, including the constructor's, stores the value
		/// wrapped by CreateMenuAction.
		/// </summary>
		public new Action<bool> Action
		{
			get => action;
			set => action = CreateMenuAction(value);
		}

		public bool Checked { get; set; }
	}
}
