/*
 * Trimming modes for label text: None, which is zero and the default, or an ellipsis placed by
 * character or by word.
 */
namespace Zenranix.Modeler.Controls.Labels
{
    public enum TextTrimming
    {
        None = 0,
        CharacterEllipsis,
        WordEllipsis
    }
}
