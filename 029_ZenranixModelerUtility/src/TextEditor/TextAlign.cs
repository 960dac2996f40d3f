/*
 * Text alignment values start at 1, so a default zero value matches no named member.
 */
namespace Zenranix.Modeler.Utility.TextEditor
{
    public enum TextAlign
    {
        Left = 1,
        Right = 2,
        Center = 3,
        Justify = 4
    }
}
