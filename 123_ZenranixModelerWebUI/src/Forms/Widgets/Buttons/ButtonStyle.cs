/*
 * Lists seven button styles, from default and inverse to danger.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons {
    public enum ButtonStyle {
        Default,
        Inverse,
        Primary,
        Info,
        Success,
        Warning,
        Danger
    }
}
