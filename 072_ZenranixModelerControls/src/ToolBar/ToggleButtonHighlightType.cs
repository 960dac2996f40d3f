/*
 * Highlight styles for toggle buttons. Action is zero, so it, not Default, is what
 * default(ToggleButtonHighlightType) gives.
 */
namespace Zenranix.Modeler.Controls.ToolBar
{
    public enum ToggleButtonHighlightType
    {
        Action,
        Default,
        Warning,
        Error
    }
}
