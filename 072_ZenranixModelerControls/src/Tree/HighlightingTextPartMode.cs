/*
 * Two states tagging a piece of text as Normal or Highlight.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    public enum HighlightingTextPartMode
    {
        Normal,
        Highlight
    }
}
