using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    /// <summary>
    /// Menu item holding child items; a child's execution is reported again from here with this
    /// item added to the path.
    /// </summary>
    public class SubMenuItemModel : MenuItemModel
    {
        public SubMenuItemModel(LocalizableString text, IEnumerable<MenuItemModel> children, Image icon = null, Keys shortcut = Keys.None, bool enabled = true) : base(text, icon, shortcut, enabled)
        {
            // Children are copied to a list once, so the same instances are subscribed and
            // exposed.
            var childrenList = children.ToList();
            Children = childrenList;
            foreach (var child in childrenList)
            {
                child.Executed += ChildOnExecuted;
            }
        }

        public IEnumerable<MenuItemModel> Children { get; }

        private void ChildOnExecuted(object sender, MenuItemExecutedEventArgs e)
        {
            // This item is placed in front of the child's path, so the path stays root-first; the
            // result goes to OnExecuted.
            OnExecuted(e.ItemPath.Prepend(this));
        }
    }
}
