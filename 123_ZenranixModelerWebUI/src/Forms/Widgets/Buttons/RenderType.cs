/*
 * Chooses whether a button renders as a button or a link.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons {
    public enum RenderType {
        Button,
        Link
    }
}
