/*
 * Lists three validation scopes: none, widget or all.
 */
namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss {
    public enum FormValidations {
        None,
        Widget,
        All
    }
}
