/*
 * Wraps one Eto WebBrowser control loaded with the page served at /webEditors/index.html, and
 * carries messages both ways. PostMessage sends named messages with arguments into the page.
 * Messages from the page are raised as OnMessage on the GUI thread, except "error" messages, which
 * go to the exception handler. Drag events over the control cache the dragged modeler data and
 * tell the page, through an "externalDrag" message, whether something is being dragged. Visibility
 * changes are reported to the owning pool, and Dispose raises BrowserClosed so the pool drops the
 * editor.
 */
using System;
using System.Collections.Generic;
using Eto.Forms;
using Zenranix.Modeler.Controls.WebBrowser;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Json;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.ExceptionHandling;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.Pool;
using Zenranix.Modeler.WebServer;
using UnitInfo = System.ValueTuple<Zenranix.Modeler.Storage.IStorageUnit, bool>;

namespace Zenranix.Modeler.WebEditors
{
    /// <summary>
    /// Instances are created through the internal constructor, which WebEditorPool calls.
    /// </summary>
    public sealed class WebEditor : IWebEditor
    {
        private readonly WebEditorPool pool;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly SdkWriter sdkWriter;
        private readonly WebBrowser webBrowser;
        public event Action OnReload;
        public event Action<string, object> OnMessage;
        public event Action<KeyEventArgs> OnKeyDown;

        internal WebEditor(
            WebEditorPool pool,
            IModelerWebServer modelerWebServer,
            IGuiThreadExecutor guiThreadExecutor,
            IDevSettingsProvider devSettingsProvider)
        {
            this.pool = pool;
            this.guiThreadExecutor = guiThreadExecutor;

            // Serializes storage units for the pushUnit and pushUnits messages.
            this.sdkWriter = new SdkWriter(Database.TypeCache);

            this.webBrowser = new WebBrowser
            {
                AllowDrop = true,
                Address = modelerWebServer.GetUrl("/webEditors/index.html"),
                AllowDevTools = devSettingsProvider.IsDevModeEnabled,
            };
            this.webBrowser.DragEnter += OnDragOver;
            this.webBrowser.DragOver += OnDragOver;
            this.webBrowser.DragLeave += OnDragLeave;
            this.webBrowser.KeyDown += OnBrowserKeyDown;
            this.webBrowser.Message += OnMessageReceived;
            this.webBrowser.Reload += OnBrowserReload;

            this.webBrowser.CreateBrowser();
        }

        public bool AllowDevTools
        {
            get { return webBrowser.AllowDevTools; }
            set { webBrowser.AllowDevTools = value; }
        }

        private void OnBrowserKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown?.Invoke(e);
        }

        private object CachedDragData { get; set; }

        /// <summary>
        /// Only changes are posted: repeated DragOver events carrying the same object, compared by
        /// reference, send nothing. The message tells the page only whether data is present, not
        /// what it is; callers read the data itself through GetAndClearDragData.
        /// </summary>
        private void CacheDragData(object data)
        {
            if (data == CachedDragData)
            {
                return;
            }

            CachedDragData = data;
            PostMessage("externalDrag", data != null);
        }

        public object GetAndClearDragData()
        {
            // The finally block clears the cache after the value has been read, so each drag's
            // data is handed out once and the page receives externalDrag false. A second call
            // returns null.
            try
            {
                return CachedDragData;
            }
            finally
            {
                CacheDragData(null);
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            CacheDragData(DragDropUtil.GetModelerData(e.Data));
        }

        private void OnDragLeave(object sender, DragEventArgs e)
        {
            CacheDragData(null);
        }

        public Control GetControl()
        {
            return webBrowser;
        }

        public void SetVisible(bool visible)
        {
            pool.SetVisible(this, visible);
        }

        public void PostMessage(string message, params object[] arguments)
        {
            webBrowser.PostMessage(message, arguments);
        }

        private void OnMessageReceived(object sender, WebBrowserMessageEventArgs args)
        {
            // Errors from the page are reported on the thread that received them and never reach
            // OnMessage subscribers.
            if (args.Message == "error")
            {
                string[] exceptionMessage =
                {
                    "Exception reported from web editor:",
                    (string?) args.Data?["error"] ?? "No details specified"
                };

                ExceptionHandler.HandleUnhandledException(
                    new InvalidOperationException(EnumerableUtil.NewlineSeparated(exceptionMessage)));
                return;
            }

            // All other messages go to subscribers on the GUI thread. An exception they throw is
            // passed to the exception handler instead of propagating out of the queued action.
            guiThreadExecutor.ExecuteAsync(() =>
            {
                try
                {
                    OnMessage?.Invoke(args.Message, args.Data);
                }
                catch (Exception e)
                {
                    ExceptionHandler.HandleUnhandledException(e);
                }
            });
        }

        public void PushUnitToBrowser(IStorageUnit unit, bool onlyPublic)
        {
            // The onlyPublic flag is sent as a second argument next to the written unit.
            PostMessage("pushUnit", sdkWriter.Write(unit, onlyPublic), onlyPublic);
        }

        public void PushUnitsToBrowser(ISet<UnitInfo> units)
        {
            PostMessage("pushUnits", sdkWriter.Write(units));
        }

        /// <summary>
        /// BrowserClosed fires after the control is disposed. WebEditorPool uses it to remove this
        /// editor from its lists.
        /// </summary>
        public void Dispose()
        {
            webBrowser.Dispose();
            BrowserClosed?.Invoke();
        }

        public void ShowDevTools()
        {
            webBrowser.ShowDevTools();
        }

        public void ReloadBrowser()
        {
            webBrowser.ReloadBrowser(true);
        }

        private void OnBrowserReload(object sender, EventArgs args)
        {
            OnReload?.Invoke();
        }

        public event Action BrowserClosed;
    }
}
