/*
 * Keeps one pre-built web editor ready so callers get one without waiting, and tracks every editor
 * it creates so that hidden ones can be disposed once more than ten exist. Init queues the first
 * PrepareNewEditor on the GUI thread, except on Mac. GetEditor hands out the ready editor and
 * queues a replacement, or builds one on the spot when none is ready. Each creation goes through
 * CreateEditor on the GUI thread, which adds the editor to pool and queues EnforceMaximumPoolSize.
 * Editors report being shown or hidden through SetVisible, and a closed editor is removed from
 * both lists.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Platform;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.WebEditors.Pool
{
    [Service]
    public class WebEditorPool : GuiPluginBase, IWebEditorPool
    {
        /// <summary>
        /// Trimming starts only when pool holds more than this many editors, and it disposes only
        /// hidden ones, so the count can stay above the limit while the extra editors are visible.
        /// </summary>
        private const int MAXIMUM_POOL_SIZE = 10;

        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IModelerWebServer modelerWebServer;
        private readonly IPlatformProvider platformProvider;

        /// <summary>
        /// Editor built ahead of time. PrepareNewEditor sets it, and GetEditor takes it and clears
        /// it, both under readyLock.
        /// </summary>
        private IWebEditor readyEditor;
        private readonly object readyLock = new object();

        private readonly List<IWebEditor> pool = new List<IWebEditor>();
        private readonly List<IWebEditor> invisibleEditors = new List<IWebEditor>();
        private readonly IDevSettingsProvider devSettingsProvider;

        public WebEditorPool(IGuiThreadExecutor guiThreadExecutor, IModelerWebServer modelerWebServer, IPlatformProvider platformProvider, IDevSettingsProvider devSettingsProvider)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.modelerWebServer = modelerWebServer;
            this.platformProvider = platformProvider;
            this.devSettingsProvider = devSettingsProvider;
        }

        public override void Init()
        {
            if (platformProvider.IsMac)
            {
                return;
            }

            guiThreadExecutor.ExecuteAsync(PrepareNewEditor);
        }

        internal void SetVisible(IWebEditor editor, bool visible)
        {
            if (visible)
            {
                invisibleEditors.Remove(editor);
            }
            else
            {
                invisibleEditors.Add(editor);
            }
        }

        private void PrepareNewEditor()
        {
            // The unlocked check skips the lock in the common case. The check is repeated inside
            // the lock because another caller may set the field in between.
            if (readyEditor != null)
            {
                return;
            }

            lock (readyLock)
            {
                if (readyEditor != null)
                {
                    return;
                }
                readyEditor = CreateEditor();
            }
        }

        private IWebEditor CreateEditor()
        {
            return guiThreadExecutor.Execute(() =>
            {
                var browser = new WebEditor(this, modelerWebServer, guiThreadExecutor, devSettingsProvider);
                browser.BrowserClosed += () => OnBrowserClosed(browser);
                pool.Add(browser);

                // Queued rather than run here, so trimming runs after the new editor is returned.
                // For example, with 11 editors of which one is hidden, that hidden one is
                // disposed.
                guiThreadExecutor.ExecuteAsync(EnforceMaximumPoolSize);

                return browser;
            });
        }

        private void OnBrowserClosed(IWebEditor browser)
        {
            pool.Remove(browser);
            invisibleEditors.Remove(browser);
        }

        public IWebEditor GetEditor()
        {
            lock (readyLock)
            {
                if (readyEditor != null)
                {
                    var editor = readyEditor;
                    readyEditor = null;

                    guiThreadExecutor.ExecuteAsync(PrepareNewEditor);

                    return editor;
                }
            }

            // No editor is ready, as on Mac, where Init never prepares one. One is built
            // synchronously and no replacement is queued.
            return CreateEditor();
        }

        private void EnforceMaximumPoolSize()
        {
            // Disposes the first entry in invisibleEditors each round. WebEditor.Dispose raises
            // BrowserClosed, whose handler removes the same editor from the lists a second time;
            // List.Remove simply returns false for an item that is no longer there.
            while (invisibleEditors.Any() && pool.Count > MAXIMUM_POOL_SIZE)
            {
                var toRemove = invisibleEditors.First();
                pool.Remove(toRemove);
                invisibleEditors.Remove(toRemove);
                toRemove.Dispose();
            }
        }
    }
}
