using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus
{
    /// <summary>
    /// Separator between groups of menu item models; a text, when given, labels the group that
    /// follows it (menus that can show one draw it as a labelled separator).
    /// </summary>
    public class SeparatorMenuItemModel : MenuItemModel
    {
        public SeparatorMenuItemModel()
            : this(LocalizableString.Empty)
        {
        }

        public SeparatorMenuItemModel(LocalizableString text)
            : base(text)
        {
        }
    }
}
