/*
 * Keeps a pool of page editor browsers, and while a project is open keeps one created ahead of
 * time so a new editor tab gets a browser without waiting. Opening a project schedules a prepared
 * browser on the GUI thread. Each handout either returns that prepared browser and schedules a
 * replacement, or creates one synchronously on the GUI thread. Every created browser joins the
 * pool. After each creation, browsers reported as invisible are disposed, first-reported first,
 * until the pool is back within its size limit or none are invisible. Disposed browsers remove
 * themselves through OnBrowserDisposed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Gui.WebServer;
using Zenranix.Modeler.WebUI.WebPageEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms.Integration;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    [Service]
    public class WebPageEditorPool : GuiPluginBase, IWebPageEditorPool
    {
        /// <summary>
        /// Only invisible browsers are ever removed, so visible ones can push the pool past this
        /// limit.
        /// </summary>
        private const int MAXIMUM_POOL_SIZE = 5;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IProjectManager projectManager;
        private readonly IModelerWebServer modelerWebServer;
        private readonly IOptionProvider optionProvider;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IThemeSettingsManager themeSettingsManager;

        /// <summary>
        /// The browser prepared ahead of time. It counts in pool, but it is not in
        /// invisibleBrowsers unless SetVisible(false) is called for it.
        /// </summary>
        private WebPageEditorBrowser readyBrowser;
        private readonly List<IWebPageEditorBrowser> pool = new List<IWebPageEditorBrowser>();
        /// <summary>
        /// Kept in the order browsers were hidden, and the first entries are disposed first.
        /// </summary>
        private readonly List<IWebPageEditorBrowser> invisibleBrowsers = new List<IWebPageEditorBrowser>();

        public WebPageEditorPool(IGuiThreadExecutor guiThreadExecutor, IProjectManager projectManager, IModelerWebServer modelerWebServer, IOptionProvider optionProvider, IModelerSettingsManager settingsManager, IThemeSettingsManager themeSettingsManager)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.projectManager = projectManager;
            this.modelerWebServer = modelerWebServer;
            this.optionProvider = optionProvider;
            this.settingsManager = settingsManager;
            this.themeSettingsManager = themeSettingsManager;
        }

        public override void Init()
        {
            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosed += OnProjectClosed;
        }

        private void OnProjectOpened(IProject project, bool isNewProject)
        {
            // Runs asynchronously on the GUI thread, because the browser is a WPF control.
            guiThreadExecutor.ExecuteAsync(PrepareBrowser);
        }

        private void OnProjectClosed(IProject project, bool modelerClosing)
        {
            // The prepared browser's Dispose calls OnBrowserDisposed, which also removes it from
            // both lists.
            readyBrowser?.Dispose();
            readyBrowser = null;
        }

        public IWebPageEditorBrowser GetWebBrowserControl()
        {
            if (readyBrowser != null)
            {
                var browser = readyBrowser;
                readyBrowser = null;
                // The caller gets the prepared browser at once, and a replacement is built on the
                // GUI thread afterwards.
                guiThreadExecutor.ExecuteAsync(PrepareBrowser);
                return browser;
            }

            // With nothing prepared, for example right after a handout, the browser is created
            // synchronously on the GUI thread.
            return guiThreadExecutor.Execute(CreateBrowser);
        }

        private WebPageEditorBrowser CreateBrowser()
        {
            var browser = new WebPageEditorBrowser(this, modelerWebServer, projectManager, optionProvider, settingsManager, themeSettingsManager);
            pool.Add(browser);

            // The size check is queued rather than run inline, so it happens after the current
            // call returns.
            guiThreadExecutor.ExecuteAsync(EnforceMaximumPoolSize);

            // initialize browser sooner, to reduce loading time when it is put into visible tab
            var host = new ElementHost() { Child = browser };
            // Creating the host control starts the browser's setup. The host then releases the
            // browser before being disposed, so the browser itself stays alive.
            host.CreateControl();
            host.Child = null;
            host.Dispose();
            return browser;
        }

        private void PrepareBrowser()
        {
            this.readyBrowser = CreateBrowser();
        }

        public void SetVisible(IWebPageEditorBrowser browser, bool isVisible)
        {
            if (isVisible)
                this.invisibleBrowsers.Remove(browser);
            else
                this.invisibleBrowsers.Add(browser);
        }

        internal void OnBrowserDisposed(WebPageEditorBrowser browser)
        {
            invisibleBrowsers.Remove(browser);
            pool.Remove(browser);
        }

        private void EnforceMaximumPoolSize()
        {
            // Example: 7 browsers in the pool with 3 invisible. The first two invisible ones are
            // disposed, leaving 5 in the pool and 1 invisible.
            while (invisibleBrowsers.Any() && pool.Count > MAXIMUM_POOL_SIZE)
            {
                var browserToRemove = invisibleBrowsers.First();
                pool.Remove(browserToRemove);
                invisibleBrowsers.Remove(browserToRemove);
                browserToRemove.Dispose();
            }
        }
    }
}
