/*
 * Aligns a popup to the left or to the right.
 */
namespace Zenranix.Modeler.Controls.Popups
{
    public enum PopupAlignment
    {
        Left,
        Right
    }
}
