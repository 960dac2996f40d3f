/*
 * Registers the window, menu, content-panel and link styles used by popups. Popup and PopupForm
 * each wrap their content in two nested panels: a fixed-width outer panel inside the window, and
 * an inner panel carrying POPUP_CONTENT_STYLE or POPUP_FORM_CONTENT_STYLE. Those two styles only
 * attach a Load handler, because the handler walks up the inner panel's parents to reach the
 * popup. On load, the handler paints the outer panel with the popup's BorderColor, pads it by one
 * pixel and fills the inner panel with BackgroundColor, which leaves a 1-pixel border around the
 * content.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Theming;
using System;

namespace Zenranix.Modeler.Controls.Popups;

[StylesInitializer(int.MaxValue)]
public static class PopupStyling
{
    public const string POPUP_WINDOW_STYLE = "PopupWindowStyle";
    public const string POPUP_MENU_STYLE = "PopupMenuStyle";
    public const string POPUP_FORM_CONTENT_STYLE = "PopupFormContentStyle";
    public const string POPUP_CONTENT_STYLE = "PopupWindowContentStyle";
    public const string EXTERNAL_LINK_STYLE = "ExternalLinkStyle";
    public const string INTERNAL_LINK_STYLE = "InternalLinkStyle";

    public static void Init()
    {
        // SetWindowStyle accepts any Window, so it serves directly as the handler for Popup.
        Style.Add<Popup>(POPUP_WINDOW_STYLE, SetWindowStyle);
        Style.Add<Popup>(POPUP_MENU_STYLE, popup =>
        {
            popup.BackgroundColor = ColorScheme.MxDock.Background.Menu;
            popup.BorderColor = ColorScheme.MxDock.Border.Menu;
            popup.BorderRadius = 2;
        });

        Style.Add<Panel>(POPUP_CONTENT_STYLE, panel => panel.Load += OnPopupContentPanelLoad);
        Style.Add<Panel>(POPUP_FORM_CONTENT_STYLE, panel => panel.Load += OnPopupFormContentPanelLoad);

        Style.Add<InternalLinkButton>(INTERNAL_LINK_STYLE, internalLinkButton =>
        {
            internalLinkButton.TextColor = ColorScheme.MxDock.Text.Link;
        });
        Style.Add<ExternalLinkButton>(EXTERNAL_LINK_STYLE, externalLinkButton =>
        {
            externalLinkButton.TextColor = ColorScheme.MxDock.Text.Link;
            externalLinkButton.ExternalLinkImage = EtoIcons.ExternalLinkPopup;
        });
    }

    private static void OnPopupContentPanelLoad(object sender, EventArgs e)
    {
        var contentPanel = (Panel)sender;
        // Detached at once so that each panel is coloured only on its first Load.
        contentPanel.Load -= OnPopupContentPanelLoad;

        var outerContentPanel = (Panel)contentPanel.Parent;
        // Parent chain: inner panel, then outer panel, then popup window. An unparented panel
        // yields null and is left unstyled.
        var popup = (Popup)outerContentPanel?.Parent;
        if (popup == null)
        {
            return;
        }

        outerContentPanel.BackgroundColor = popup.BorderColor;
        outerContentPanel.Padding = new Padding(1);
        contentPanel.BackgroundColor = popup.BackgroundColor;
    }

    private static void OnPopupFormContentPanelLoad(object sender, EventArgs e)
    {
        var contentPanel = (Panel)sender;
        contentPanel.Load -= OnPopupFormContentPanelLoad;

        var outerContentPanel = (Panel)contentPanel.Parent;
        // Same chain as for Popup, but the window is expected to be a PopupForm.
        var popup = (PopupForm)outerContentPanel?.Parent;
        if (popup == null)
        {
            return;
        }

        outerContentPanel.BackgroundColor = popup.BorderColor;
        outerContentPanel.Padding = new Padding(1);
        contentPanel.BackgroundColor = popup.BackgroundColor;
    }

    public static void SetWindowStyle(Window window)
    {
        // Borderless, kept out of the taskbar and not resizable, so the popup shows only its own
        // painted border.
        window.WindowStyle = WindowStyle.None;
        window.ShowInTaskbar = false;
        window.Resizable = false;
    }
}
