/*
 * A top-level menu is a menu item container that also has its own string id.
 */
namespace Zenranix.Modeler.Controls.Menus
{
    public interface ITopLevelMenuViewModel : IMenuItemContainerViewModel
    {
        string MenuId { get; }
    }
}
