/*
 * Exposes methods the web page editor calls. It forwards the page's selection, double-click,
 * context-menu, template-edit and drag events to WebPageEditorBrowser after parsing element IDs
 * from strings, and it answers queries for the language code and device type. Messages also flow
 * the other way: the page registers a JavaScript callback, and SendMessage invokes it. Messages
 * sent before registration are held until RegisterMessageHandler runs.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.WebPageEditors;
using CefSharp;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    internal class ModelerApiForPageEditor
    {
        private readonly WebPageEditorBrowser webPageEditorBrowser;
        /// <summary>
        /// Public fields read by GetActiveLanguageCode and GetDeviceType; deviceType holds its enum
        /// default until assigned.
        /// </summary>
        public string activeLanguageCode;
        public DeviceType deviceType;

        /// <summary>
        /// Raised by RegisterMessageHandler; SendMessage subscribes here to hold back messages sent
        /// before any handler exists.
        /// </summary>
        private event Action MessageHandlerReady;

        public ModelerApiForPageEditor(string activeLanguageCode, WebPageEditorBrowser webPageEditorBrowser)
        {
            this.webPageEditorBrowser = webPageEditorBrowser;
            this.activeLanguageCode = activeLanguageCode;
        }

        [UsedImplicitly]
        public bool GetReadOnly()
        {
            return false;
        }

        [UsedImplicitly]
        public void SetSelection(string id, string propertyName)
        {
            // new Guid throws FormatException when the page passes an ID that is not a valid GUID,
            // and the same holds for the other forwarding methods.
            this.webPageEditorBrowser.RaiseSelectionChanged(new Guid(id), propertyName);
        }

        [UsedImplicitly]
        public string GetActiveLanguageCode()
        {
            return this.activeLanguageCode;
        }

        [UsedImplicitly]
        public string GetDeviceType()
        {
            return this.deviceType.ToString();
        }

        [UsedImplicitly]
        public string GetAtlasUrl()
        {
            return "not-implemented-yet";
        }

        [UsedImplicitly]
        public void RaiseDoubleClick(string id)
        {
            this.webPageEditorBrowser.RaiseDoubleClick(new Guid(id));
        }

        [UsedImplicitly]
        public void RaiseContextMenu(string id)
        {
            this.webPageEditorBrowser.RaiseContextMenu(new Guid(id));
        }

        [UsedImplicitly]
        public void RaiseEditClientTemplate(string id, bool multiline)
        {
            this.webPageEditorBrowser.RaiseEditClientTemplate(new Guid(id), multiline);
        }

        [UsedImplicitly]
        public void RaiseDragStart(string id)
        {
            this.webPageEditorBrowser.RaiseDragStart(new Guid(id));
        }

        [UsedImplicitly]
        public void RaiseDragDrop(string id, string propertyName, int index)
        {
            this.webPageEditorBrowser.RaiseDragDrop(new Guid(id), propertyName, index);
        }

        [CanBeNull]
        internal IJavascriptCallback MessageHandler { get; set;  }

        [UsedImplicitly]
        public void RegisterMessageHandler(IJavascriptCallback messageHandler)
        {
            this.MessageHandler = messageHandler;

            // Held messages go out in the order they subscribed, each through the handler just
            // stored.
            this.MessageHandlerReady?.Invoke();
        }

        public void SendMessage(string message, params object[] messageParameters)
        {
            if (this.MessageHandler != null)
            {
                // The message name comes first, followed by its parameters; SendMessage("x", 1, 2)
                // passes x, 1, 2.
                var args = new[] { message }.Concat(messageParameters).ToArray();

                // Not awaited, so this returns without waiting for the page to run the callback.
                this.MessageHandler.ExecuteAsync(args);
            }
            else
            {
                this.MessageHandlerReady += ReadyTrigger;
            }

            // Resends through SendMessage, which now finds the handler, then unsubscribes so each
            // held message is delivered once. Unsubscribing during the event is safe because the
            // invocation list was fixed when the event was raised.
            void ReadyTrigger()
            {
                this.SendMessage(message, messageParameters);
                this.MessageHandlerReady -= ReadyTrigger;
            }
        }
    }
}
