/*
 * Names the back and forward navigation mouse buttons.
 */
namespace Zenranix.Modeler.Controls.MouseHooks
{
    public enum NavigationMouseButtons
    {
        Back,
        Forward
    }
}
