/*
 * Lists the three horizontal alignments: left, center and right.
 */
namespace Zenranix.Modeler.WebUI.Forms.Common {
    public enum AlignmentEnum {
        Left,
        Center,
        Right
    }
}
