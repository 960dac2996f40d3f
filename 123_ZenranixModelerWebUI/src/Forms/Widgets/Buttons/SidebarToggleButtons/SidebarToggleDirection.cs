/*
 * Lists three sidebar toggle modes and two regions, left and right.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons {
    public enum SidebarToggleMode {
        PushContentAside,
        SlideOverContent,
        ShrinkContent,
    }

    public enum SidebarToggleRegion {
        Left,
        Right
    }
}
