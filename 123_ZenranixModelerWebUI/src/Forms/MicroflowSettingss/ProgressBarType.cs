/*
 * Lists progress bar kinds: none, non-blocking and blocking.
 */
namespace Zenranix.Modeler.WebUI.Forms.MicroflowSettingss {
    public enum ProgressBarType {
        None,
        NonBlocking,
        Blocking
    }
}
