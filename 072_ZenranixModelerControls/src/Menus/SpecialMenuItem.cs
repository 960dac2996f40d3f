/*
 * Identifies the Quit and About menu items.
 */
namespace Zenranix.Modeler.Controls.Menus
{
    public enum SpecialMenuItem
    {
        Quit,
        About
    }
}
