/*
 * Menu model for a radio choice whose checked state is fixed at construction and whose callback is
 * wrapped by CreateMenuAction.
 */
using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    public class RadioMenuItemModel : MenuItemModel
    {
        private readonly Action<bool> action;

        public RadioMenuItemModel(LocalizableString text, Action<bool> action = null, Image icon = null, Keys shortcut = Keys.None, bool enabled = true, bool @checked = false)
            : base(text, icon, shortcut, enabled)
        {
            Action = action;
            Checked = @checked;
        }

        public Action<bool> Action
        {
            get => action;
            // Init-only and private, so the wrapped action can be set just once, from the
            // constructor.
            private init => action = CreateMenuAction(value);
        }

        public bool Checked { get; }
    }
}
