/*
 * Places a toolbar item left, right or center, and Left is zero, the default value.
 */
namespace Zenranix.Modeler.Controls.ToolBar
{
    public enum ToolBarItemAlignment
    {
        Left,
        Right,
        Center
    }
}
