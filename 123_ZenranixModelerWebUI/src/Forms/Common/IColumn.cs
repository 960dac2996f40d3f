/*
 * Declares a column with a settable width and a read-only caption.
 */
namespace Zenranix.Modeler.WebUI.Forms.Common {
    public interface IColumn {
        int Width { get; set; }
        string Caption { get; }
    }
}
