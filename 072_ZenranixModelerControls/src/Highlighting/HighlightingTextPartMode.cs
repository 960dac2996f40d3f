/*
 * Marks a text part as normal or highlighted, and Normal is zero, the default value.
 */
namespace Zenranix.Modeler.Controls.Highlighting
{
    public enum HighlightingTextPartMode
    {
        Normal = 0,
        Highlight
    }
}
