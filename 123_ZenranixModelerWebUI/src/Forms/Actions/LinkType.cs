/*
 * Lists four link kinds: web, email, call and text.
 */
namespace Zenranix.Modeler.WebUI.Forms.Actions {
    public enum LinkType {
        Web,
        Email,
        Call,
        Text,
    }
}
