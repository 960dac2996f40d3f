/*
 * A menu entry is a caption plus the secured document it targets.
 */
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.Menus
{
    public interface IMenuItem
    {
        ISecuredDocument Target { get; }

        string Caption { get; }
    }
}
