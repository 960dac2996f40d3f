/*
 * Hosts the page editor in an embedded Chromium browser inside a WPF panel and connects it to the
 * open project. The constructor loads the editor page from the local web server once Chromium has
 * initialized. It also registers two script objects and subscribes to project, settings, theme and
 * widget-package events, and Dispose removes all of those subscriptions. Calls from the host and
 * project events reach the page as named messages through modelerApi. Input coming back from the
 * page is raised as .NET events: selection, double-click, context menu, drag and drop, and key
 * presses. Drag data is only passed on when a recognized drag entered the browser first. The
 * browser replaces Chromium's context menu with an empty one and handles a few reload and
 * developer-tool shortcuts itself.
 */
using CefSharp;
using CefSharp.Wpf;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Gui.WebServer;
using Zenranix.Modeler.WebUI.Menus;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WebPageEditors;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Page = Zenranix.Modeler.WebUI.Forms.Documents.Pages.Page;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    public class WebPageEditorBrowser : DockPanel, IWebPageEditorBrowser, IDisposable, IKeyboardHandler, IContextMenuHandler
    {
        /// <summary>
        /// A new document triggers a model reload only if its runtime type is exactly one of these,
        /// so subclasses do not match.
        /// </summary>
        private static readonly Type[] pageEditorDocumentTypes = new Type[] { 
            typeof(Layout),
            typeof(Page),
            typeof(Snippet),
            typeof(MenuDocument),
            typeof(Enumeration),
            typeof(Microflow),
            typeof(Nanoflow),
            typeof(MxImageCollection)
        };
        private readonly WebPageEditorPool pool;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IThemeSettingsManager themeSettingsManager;
        private readonly Zenranix.Modeler.WebUI.WidgetPackages.IWidgetPackageManager widgetPackageManager;
        private readonly IProject project;
        private readonly ChromiumWebBrowser webBrowser;
        private readonly ModelerApiForPageEditor modelerApi;
        private readonly CustomWidgetsApi customWidgetsApi;
        /// <summary>
        /// Set by OnDragEnter for recognized drags and cleared on leave. While it is null, drops
        /// are not forwarded.
        /// </summary>
        private object currentDragData;
       
        public event Action OnBrowserClosed;
        public event Action<Guid, string> SelectionChanged;
        public event Action<Guid> OnElementDoubleClick;
        public event Action<Guid> OnElementContextMenu;
        /// <summary>
        /// The last argument carries the drag data captured when the drag entered the browser.
        /// </summary>
        public event Action<Guid, string, int, object> OnElementDragDrop;
        public event Action<Guid> OnBrowserDragStart;
        public event Action<System.Windows.Forms.KeyEventArgs> OnBrowserKeyDown;
        public event Action<Guid, bool> OnBrowserEditClientTemplate;

        public WebPageEditorBrowser(WebPageEditorPool pool, IModelerWebServer modelerWebServer, IProjectManager projectManager, IOptionProvider optionProvider, IModelerSettingsManager settingsManager, IThemeSettingsManager themeSettingsManager)
        {
            this.pool = pool;
            this.settingsManager = settingsManager;
            this.themeSettingsManager = themeSettingsManager;
            // Throws when no project is open. The project taken here is the one used for the
            // browser's whole lifetime, including the unsubscriptions in Dispose.
            this.project = projectManager.Project ?? throw new InvalidOperationException("Cannot create WebBrowserControl before a project is opened");

            Background = Brushes.White;

            // The address starts empty, and the editor page is loaded only after Chromium reports
            // that it has initialized.
            webBrowser = new ChromiumWebBrowser()
            {
                AllowDrop = true,
                Address = "",
                KeyboardHandler = this,
                MenuHandler = this
            };

            webBrowser.IsBrowserInitializedChanged += (o, args) => {
                // The handler also runs when the value turns false, so the check limits loading to
                // the transition to initialized.
                if ((bool)args.NewValue) 
                    webBrowser.Load(modelerWebServer.Url + "/pageEditor/index.html");
            };

            webBrowser.DragEnter += OnDragEnter;
            webBrowser.DragLeave += OnDragLeave;

            // The language code is read once here, and later changes arrive through
            // CurrentLanguageCodeChanged.
            var languageCode = settingsManager.Settings.GetCurrentLanguageCode(project);
            modelerApi = new ModelerApiForPageEditor(languageCode, this);
            customWidgetsApi = new CustomWidgetsApi(project);

            // Registered under the names the page script uses, as async-bound objects (the
            // CefSharp isAsync argument is true).
            webBrowser.JavascriptObjectRepository.Register("modelerApi", modelerApi, true, null);
            webBrowser.JavascriptObjectRepository.Register("customWidgetsApi", customWidgetsApi, true, null);

            Children.Add(webBrowser);

            // Each subscription here has a matching removal in Dispose, and any new subscription
            // needs one too so that the event sources stop calling a disposed browser.
            settingsManager.Settings.CurrentLanguageCodeChanged += OnCurrentLanguageCodeChanged;
            themeSettingsManager.ThemeChanged += ReloadTheme;

            project.ModuleAdded += OnModuleAdded;
            project.DocumentAdded += OnDocumentAdded;
            project.DocumentContentsChanged += OnDocumentContentsChanged;

            this.widgetPackageManager = project.GetWidgetPackageManager();
            this.widgetPackageManager.PackagesChanged += this.OnPackagesChanged;
        }

        /// <summary>
        /// The order is: drop all subscriptions, let the pool forget this browser, raise
        /// OnBrowserClosed, then dispose Chromium last.
        /// </summary>
        public void Dispose()
        {
            settingsManager.Settings.CurrentLanguageCodeChanged -= OnCurrentLanguageCodeChanged;
            themeSettingsManager.ThemeChanged -= ReloadTheme;

            project.ModuleAdded -= OnModuleAdded;
            project.DocumentAdded -= OnDocumentAdded;
            project.DocumentContentsChanged -= OnDocumentContentsChanged;
            widgetPackageManager.PackagesChanged -= OnPackagesChanged;

            pool.OnBrowserDisposed(this);
            OnBrowserClosed?.Invoke();

            webBrowser.Dispose();
        }
        
        public void RaiseSelectionChanged(Guid guid, string propertyName)
        {
            // Each Raise method forwards to its event, and with no subscribers nothing happens.
            SelectionChanged?.Invoke(guid, propertyName);
        }

        public void RaiseDoubleClick(Guid guid)
        {
            OnElementDoubleClick?.Invoke(guid);
        }

        public void RaiseContextMenu(Guid guid)
        {
            OnElementContextMenu?.Invoke(guid);
        }

        public void RaiseEditClientTemplate(Guid guid, bool multiline)
        {
            OnBrowserEditClientTemplate?.Invoke(guid, multiline);
        }

        public void RaiseDragStart(Guid guid)
        {
            OnBrowserDragStart?.Invoke(guid);
        }

        public void RaiseDragDrop(Guid guid, string propertyName, int index)
        {
            // A drop is forwarded only if OnDragEnter stored data for the current drag, so drops
            // from other sources are ignored.
            if (currentDragData != null)
                OnElementDragDrop?.Invoke(guid, propertyName, index, currentDragData);
        }

        private void OnDragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Two kinds of drag are recognized: data carrying the "StudioProData" format, or text
            // that parses as a Guid which DragDropUtil reports as a modeler drag.
            if (e.Data.GetDataPresent("StudioProData"))
            {
                currentDragData = DragDropUtil.GetLastModelerData();
                modelerApi.SendMessage("setExternalDrag");
            }
            else if (Guid.TryParse((string)e.Data.GetData(System.Windows.DataFormats.UnicodeText), out Guid draggingElementGuid) && DragDropUtil.IsModelerDragDrop(draggingElementGuid))
            {
                currentDragData = DragDropUtil.GetLastModelerData();
                modelerApi.SendMessage("setExternalDrag");
            }
            else
            {
                currentDragData = null;
                modelerApi.SendMessage("clearExternalDrag");
            }
        }

        private void OnDragLeave(object sender, System.Windows.DragEventArgs e)
        {
            currentDragData = null;
            modelerApi.SendMessage("clearExternalDrag");
        }

        private void OnCurrentLanguageCodeChanged(string newLanguageCode)
        {
            this.SetCurrentLanguageCode(newLanguageCode);
        }

        private void OnModuleAdded(IModule module)
        {
            ReloadModel();
        }

        private void OnDocumentAdded(IDocumentBase document, bool _addedByUser, Zenranix.Modeler.Utility.Option<Zenranix.Modeler.Analytics.Events.DocumentCreatedAnalyticsEvent.Source> _source)
        {
            // Other document types are ignored here. Their content changes still reach the page
            // through OnDocumentContentsChanged.
            if (pageEditorDocumentTypes.Contains(document.GetType()))
                ReloadModel();
        }

        /// <summary>
        /// The project reports the changed documents together; each is reloaded in the editor.
        /// </summary>
        private void OnDocumentContentsChanged(System.Collections.Generic.IEnumerable<IDocumentBase> documents, bool _onlyVisualChanges, Zenranix.Modeler.Undo.ChangeSource _source)
        {
            // Only documents that are storage units are reloaded, and the rest are skipped.
            foreach (var document in documents.OfType<IStorageUnit>())
            {
                ReloadUnit(document);
            }
        }

        private void OnPackagesChanged()
        {
            this.modelerApi.SendMessage("reloadCustomWidgets");
        }

        public void ShowDevTools()
        {
            webBrowser.ShowDevTools();
        }

        public void ReloadBrowser()
        {
            // The message handler is cleared first, and then the page is reloaded by script rather
            // than by navigation.
            modelerApi.MessageHandler = null;
            webBrowser.ExecuteScriptAsync("window.location.reload(true);");
        }
        
        private void SetCurrentLanguageCode(string newLanguageCode)
        {
            // The value is stored on modelerApi as well as sent to the page, so the API object
            // also holds the active language.
            modelerApi.activeLanguageCode = newLanguageCode;
            modelerApi.SendMessage("setActiveLanguageCode", newLanguageCode);
        }

        private void ReloadPage()
        {
            modelerApi.SendMessage("reloadPage");
        }

        private void ReloadUnit(IStorageUnit unit)
        {
            modelerApi.SendMessage("reloadUnit", unit.ID.ToString());
        }

        public void ReloadModel()
        {
            modelerApi.SendMessage("reloadModel");
        }

        private void ReloadTheme()
        {
            modelerApi.SendMessage("reloadTheme");
        }

        public void SetDeviceType(DeviceType deviceType)
        {
            // As with the language, the device type is kept on modelerApi and also sent to the
            // page.
            modelerApi.deviceType = deviceType;
            modelerApi.SendMessage("setDeviceType", deviceType.ToString());
        }

        public void SetSelection(string selectionId)
        {
            modelerApi.SendMessage("setSelection", selectionId);
        }

        public void SetViewState(WebViewState viewState)
        {
            modelerApi.SendMessage("setViewState", viewState);
        }

        public void StartInlineEditing(IDocumentObject element)
        {
            modelerApi.SendMessage("startInlineEditing", element.ID.ToString());
        }

        public void StopInlineEditing(IDocumentObject element, bool applyChanges)
        {
            modelerApi.SendMessage("stopInlineEditing", element.ID.ToString(), applyChanges);
        }

        public void Open(FormBase form, DeviceType initialDeviceType, string initialSelection, WebViewState webViewState)
        {
            // The initial device type is stored before the open message is sent, together with the
            // form id, selection and view state.
            modelerApi.deviceType = initialDeviceType;
            modelerApi.SendMessage("open", form.ID.ToString(), initialDeviceType.ToString(), initialSelection, webViewState);
        }

        public System.Windows.Forms.Control Control
        {
            get
            {
                // Each read creates a new ElementHost around this panel for use from Windows
                // Forms.
                return new ElementHost()
                {
                    Child = this,
                    Dock = DockStyle.Fill,
                };
            }
        }

        public System.Windows.UIElement Element
        {
            get
            {
                return this;
            }
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            // Returning false lets every key go to the page first. Shortcuts are handled after it
            // in OnKeyEvent.
            return false;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            // Only raw key-down events are handled, so key-up and character events go back to
            // Chromium unhandled.
            if (type != KeyType.RawKeyDown)
                return false;

            // Key codes with no named member in Keys are left to Chromium.
            if (!System.Enum.IsDefined(typeof(Keys), windowsKeyCode))
                return false;

            var keys = (Keys)windowsKeyCode;

            switch (keys)
            {
                // Ctrl+R reloads only the page, and Ctrl+Shift+R reloads the whole model. Either
                // way the key is consumed.
                case Keys.R: // ctrl + r, ctrl + shift + r
                    if (modifiers.HasFlag(CefEventFlags.ControlDown))
                    {
                        if (modifiers.HasFlag(CefEventFlags.ShiftDown))
                            this.ReloadModel();
                        else
                            this.ReloadPage();
                        return true;
                    }
                    break;
                case Keys.F12: // f12 key
                    // F12 opens the developer tools only when experimental features are on.
                    // Otherwise it falls through to OnBrowserKeyDown like any other key.
                    if (ModelerGui.Instance.IncludeExperimentalFeatures)
                    {
                        webBrowser.ShowDevTools();
                        return true;
                    }
                    break;
              
            }

            // The modifiers are folded into the key value, so Ctrl+S reaches subscribers as Keys.S
            // | Keys.Control.
            if (modifiers.HasFlag(CefEventFlags.ControlDown)) keys |= Keys.Control;
            if (modifiers.HasFlag(CefEventFlags.AltDown)) keys |= Keys.Alt;
            if (modifiers.HasFlag(CefEventFlags.ShiftDown)) keys |= Keys.Shift;

            var args = new System.Windows.Forms.KeyEventArgs(keys);
            OnBrowserKeyDown?.Invoke(args);

            // The key counts as handled only if a subscriber set Handled, and otherwise Chromium
            // processes it as usual.
            return args.Handled;
        }

        public void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // Emptying the model stops Chromium's own menu from appearing. Element menus are
            // raised through OnElementContextMenu instead.
            model.Clear();
        }

        public bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }

        public void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }

        public bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            // Returning false leaves display to Chromium's default handling, which here has the
            // emptied model.
            return false;
        }
    }
}
