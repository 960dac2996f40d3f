/*
 * Opens Chrome dev tools for its HtmlControl when F12 is pressed inside the browser. WebViewSpec
 * installs it only when the enable-chrome-dev-tools flag is given.
 */
using System;
using CefSharp;

namespace Zenranix.Modeler.UIFramework.WebView
{
    public class DevToolsKeyboardHandler : IKeyboardHandler
    {
        private readonly HtmlControl htmlControl;

        public DevToolsKeyboardHandler(HtmlControl htmlControl)
        {
            this.htmlControl = htmlControl;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode,
            int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            // Returning false consumes no key before the regular key event.
            return false;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode,
            CefEventFlags modifiers, bool isSystemKey)
        {
            // Only the raw key-down is acted on, so a single press opens dev tools once and not
            // again on key-up or char events.
            if (type != KeyType.RawKeyDown)
            {
                return false;
            }

            // Codes outside the WinForms Keys enum are ignored rather than cast to an undefined
            // value.
            if (!Enum.IsDefined(typeof(System.Windows.Forms.Keys), windowsKeyCode))
            {
                return false;
            }

            var virtualKey = (System.Windows.Forms.Keys) windowsKeyCode;

            if (virtualKey == System.Windows.Forms.Keys.F12)
            {
                this.htmlControl.ShowDevTools();
                // Returning true marks F12 as handled. Every other key returns false and keeps its
                // normal behaviour.
                return true;
            }

            return false;
        }
    }
}
