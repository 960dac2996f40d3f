/*
 * Embeds a pooled browser editor for a web form inside a WinForms panel and keeps the browser and
 * the modeler in step through named messages. The constructor subscribes to selection, view-state,
 * theme, document, widget-package, language and problem events, and EditorClosed removes each of
 * them and disposes the browser. CreateControl builds the panels and toolbar. The first
 * SetVisible(true) then takes an editor from the pool, wires its events and schedules OpenPage,
 * which sends the full "openPage" state. Later changes post smaller updates. Browser messages
 * about selection, clicks, context menus and drag-and-drop come back through OnBrowserMessage to
 * the form editor. The shared state is the browser selection, the dependency set and the current
 * layout and device types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using IKeysPressedProvider = Zenranix.Modeler.Controls.IKeysPressedProvider;
using IGuiThreadExecutor = Zenranix.Modeler.Core.Gui.IGuiThreadExecutor;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.WebEditors;
using Zenranix.Modeler.WebEditors.Common;
using Zenranix.Modeler.WebEditors.Pool;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageGeneration;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ColumnGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.WebUI.WebPageEditors;
using Zenranix.ModelSDK.Client;
using Zenranix.Modeler.Undo;
using SupportedPlatform = Zenranix.ModelSDK.Client.SupportedPlatform;
using KeyEventArgs = Eto.Forms.KeyEventArgs;
using Keys = Eto.Forms.Keys;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
    public partial class WebPageEditor : IWebPageEditor, IPageEditor
    {
        const DeviceType DEFAULT_DEVICE_TYPE = DeviceType.Desktop;

        readonly IFormEditor formEditor;
        readonly IWebEditorPool pool;
        readonly IIconManager iconManager;
        readonly IOptionProvider optionProvider;
        readonly IThemeSettingsManager themeSettingsManager;
        readonly IKeysPressedProvider keysPressedProvider;
        readonly IGuiThreadExecutor guiThreadExecutor;
        readonly IFileSystem fileSystem;
        readonly IModelerSettingsManager settingsManager;
        readonly IActiveProblemsManager problemsManager;
        readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
        readonly IUrlResolver urlResolver;
        readonly ILegacyEmbedder legacyEmbedder;
        /// <summary>
        /// Root panel returned by CreateControl, built once and reused; it holds topPanel (theme
        /// warning and toolbar) and browserPanel (the browser control).
        /// </summary>
        Panel editorControl;
        Panel topPanel;
        Panel browserPanel;
        /// <summary>
        /// Null until the first SetVisible(true), and set back to null when the browser reports it
        /// closed, so the next SetVisible(true) takes a fresh editor from the pool.
        /// </summary>
        IWebEditor webEditor;
        LayoutType currentLayoutType;
        DeviceType currentDeviceType;
        /// <summary>
        /// Element picked inside the browser; it takes precedence over the form editor's selection
        /// until that selection changes again.
        /// </summary>
        IDocumentObject browserSelection;
        Control toolBarControl;
        ToolStripButton highlightConditionalVisibilityButton;
        ToolStripButton devicePhoneButton, deviceTabletButton, deviceDesktopButton;
        ThemeSettingsWarning themeSettingsWarning;
        /// <summary>
        /// Every storage unit the form depends on, paired with its isCompleteDependency flag; it is
        /// recomputed when a dependency changes and when all dependencies are pushed again.
        /// </summary>
        ISet<(IStorageUnit document, bool isCompleteDependency)> formDependencies;
        /// <summary>
        /// Set by EditorClosed so that a later SetVisible call no longer acquires or shows a
        /// browser.
        /// </summary>
        bool disposed;

        public WebPageEditor(IFormEditor formEditor, IWebEditorPool pool, IIconManager iconManager, IOptionProvider optionProvider, IThemeSettingsManager themeSettingsManager, IKeysPressedProvider keysPressedProvider, IGuiThreadExecutor guiThreadExecutor, IFileSystem fileSystem, IModelerSettingsManager settingsManager, IActiveProblemsManager problemsManager, IFileSystemPluginRegistry fileSystemPluginRegistry, IUrlResolver urlResolver, ILegacyEmbedder legacyEmbedder)
        {
            this.formEditor = formEditor;
            this.pool = pool;
            this.iconManager = iconManager;
            this.optionProvider = optionProvider;
            this.themeSettingsManager = themeSettingsManager;
            this.keysPressedProvider = keysPressedProvider;
            this.guiThreadExecutor = guiThreadExecutor;
            this.fileSystem = fileSystem;
            this.settingsManager = settingsManager;
            this.problemsManager = problemsManager;
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.urlResolver = urlResolver;
            this.legacyEmbedder = legacyEmbedder;
            // Layout and device type are derived before any toolbar is built, because
            // CreateToolBar and CreateCenterToolStrip read them.
            currentLayoutType = GetLayoutType();
            currentDeviceType = GetDeviceTypeFromLayout();
            // The dependency set is collected once here, and OnDocumentContentsChanged tests
            // changed documents against it.
            formDependencies = new FormBaseDependencyCollector().GetDependencies(Form);
            // Each handler subscribed below has a matching unsubscription in EditorClosed; both
            // must change together or the closed editor keeps receiving events.
            formEditor.Selection.Changed += OnCurrentSelectionChanged;
            formEditor.ViewState.Changed += OnViewStateChanged;
            themeSettingsManager.ThemeChanged += OnThemeChanged;
            var project = Form.GetProject();
            project.DocumentContentsChanged += OnDocumentContentsChanged;
            project.GetWidgetPackageManager().PackagesChanged += OnWidgetPackagesChanged;
            settingsManager.Settings.CurrentLanguageCodeChanged += OnCurrentLanguageChanged;
            problemsManager.ActiveProblemsChanged += OnActiveProblemsChanged;
        }

        public void EditorClosed()
        {
            // Set before anything is torn down, so a SetVisible arriving afterwards returns at
            // once instead of taking a new editor from the pool.
            disposed = true;
            webEditor?.Dispose();
            formEditor.Selection.Changed -= OnCurrentSelectionChanged;
            formEditor.ViewState.Changed -= OnViewStateChanged;
            themeSettingsManager.ThemeChanged -= OnThemeChanged;
            var project = Form.GetProject();
            project.DocumentContentsChanged -= OnDocumentContentsChanged;
            project.GetWidgetPackageManager().PackagesChanged -= OnWidgetPackagesChanged;
            settingsManager.Settings.CurrentLanguageCodeChanged -= OnCurrentLanguageChanged;
            problemsManager.ActiveProblemsChanged -= OnActiveProblemsChanged;
        }

        /// <summary>
        /// Resolution order: the browser's own pick, then the element of a single selected view,
        /// then the form itself. For example, with no browser pick and a selected view that has no
        /// element, the form's ID is what the browser is told.
        /// </summary>
        IDocumentObject Selection => browserSelection ?? (formEditor.Selection.GetSingle() as IHasElement)?.Element ?? (IDocumentObject)Form;

        string SelectionId => Selection.ID.ToString();

        void OnCurrentSelectionChanged()
        {
            // A selection made in the modeler replaces any browser pick, so Selection falls back
            // to the form editor's choice before its ID is sent.
            browserSelection = null;
            webEditor?.PostMessage("selectionChanged", SelectionId);
        }

        void OnViewStateChanged() => webEditor?.PostMessage("updateViewState", CreateViewState());

        /// <summary>
        /// The state of the page that is not in the page itself: for each list view the active
        /// template id ("" when none), for each tab container that has a view its active tab id.
        /// </summary>
        WebViewState CreateViewState()
        {
            // One entry per list view, holding its ID and the ID of its active template, or ""
            // when the view state stores no template for it.
            var listView = Form.GetAllStorageObjects<Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews.ListView>()
                .Select(l => new { id = l.ID.ToString(), activeTemplateId = (formEditor.ViewState.Get(l, Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews.ListView.ACTIVE_TEMPLATE_STATE_KEY) as Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews.ListViewTemplate)?.ID.ToString() ?? "" })
                .ToArray();
            // Tab containers whose view cannot be found, or whose view reports no active page,
            // produce null and are dropped by SelectNotNull.
            var tabContainers = Form.GetAllStorageObjects<Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers.TabContainer>().SelectNotNull(tabContainer =>
            {
                var index = (formEditor.FindView(tabContainer) as Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers.TabContainerView)?.ActivePageIndex;
                if (index == null) return null;
                // The active page index is mapped to the tab page's own ID, so the browser
                // receives a stable identifier rather than a position.
                return new { id = tabContainer.ID.ToString(), activeTabId = tabContainer.TabPages[index.Value].ID.ToString() };
            }).ToArray();

            return new WebViewState
            {
                listView = listView,
                tabContainer = tabContainers
            };
        }

        /// <summary>
        /// Keyed by dependent form ID; forms that yield no typed widgets are left out entirely, so
        /// a form with no numeric grid columns and no typed radio groups sends nothing.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> CreateDependencyState()
        {
            var states = new Dictionary<string, Dictionary<string, string>>();
            foreach (var form in formDependencies.Select(d => d.document).OfType<FormBase>())
            {
                var dependencyState = CreateDependencyState(form);
                if (dependencyState.Count > 0)
                    states[form.ID.ToString()] = dependencyState;
            }
            return states;
        }

        static Dictionary<string, string> CreateDependencyState(FormBase form)
        {
            var state = new Dictionary<string, string>();
            foreach (GridColumn column in form.GetAllStorageObjects<GridColumn>())
            {
                // The column's attribute path is resolved against the form it belongs to; columns
                // whose path or resolution is null, or whose type is not numeric, get no entry.
                if (column.AttributePath?.Resolve(form)?.Type is NumericAttributeTypeBase)
                    state[column.ID.ToString()] = "numeric";
            }
            foreach (RadioButtonGroup button in form.GetAllStorageObjects<RadioButtonGroup>())
            {
                // Boolean groups are marked "boolean" and enumeration groups carry the
                // enumeration's full name. Groups of any other attribute type, or enumerations
                // without an ID, are omitted.
                if (button.AttributeType is BooleanAttributeType)
                    state[button.ID.ToString()] = "boolean";
                else if (button.AttributeType is EnumerationAttributeType enumType && enumType.EnumerationId != null)
                    state[button.ID.ToString()] = enumType.EnumerationId.FullName;
            }
            return state;
        }

        void OnThemeChanged()
        {
            // The warning depends on whether theme CSS files exist, so it is refreshed before the
            // browser is told to reload its theme.
            AddOrRemoveThemeSettingsWarning();
            webEditor?.PostMessage("themeChanged");
        }

        /// <summary>
        /// The project reports the changed documents together; each is handled as below.
        /// </summary>
        void OnDocumentContentsChanged(IEnumerable<IDocumentBase> changedDocuments, bool onlyVisualChanges, ChangeSource source)
        {
            // Only IDocument instances are passed on; other document kinds in the batch are
            // skipped.
            foreach (var changedDocument in changedDocuments.OfType<IDocument>())
            {
                OnDocumentContentsChanged(changedDocument, onlyVisualChanges);
            }
        }

        void OnDocumentContentsChanged(IDocument changedDocument, bool onlyVisualChanges)
        {
            // Once a page targets the native platform, the browser view no longer applies: the
            // browser is disposed and the editor switches to structure mode. Nothing further is
            // done for this change.
            if (this.Form is Page page && page.GetPlatform() == SupportedPlatform.Native)
            {
                webEditor?.Dispose();
                formEditor.OpenStructureMode(false);
                return;
            }           
            
            // A layout change rebuilds the toolbar, because the device buttons exist only for
            // responsive forms. It also resets the device to the layout's default; for example,
            // switching to a Tablet layout selects the Tablet device.
            var newLayoutType = GetLayoutType();
            if (newLayoutType != currentLayoutType)
            {
                currentLayoutType = newLayoutType;

                guiThreadExecutor.Execute(() =>
                {
                    topPanel.SuspendLayout();
                    topPanel.Controls.Remove(toolBarControl);
                    toolBarControl = CreateToolBar();
                    topPanel.Controls.Add(toolBarControl);
                    ChangeViewport(GetDeviceTypeFromLayout());
                    topPanel.ResumeLayout(true);
                });
            }

            // Changes to documents the form does not depend on need no browser update beyond the
            // layout check above.
            if (formDependencies.All(d => d.document != changedDocument))
                return; // not a dependency

            var newDependencies = new FormBaseDependencyCollector().GetDependencies(Form);
            // Taken from the old set before it is replaced; the check above guarantees at least
            // one pair references the changed document.
            var changedElement = formDependencies.Single(d => d.document == changedDocument);
            // Pairs are compared as whole tuples, so a document whose isCompleteDependency flag
            // changed also counts as an added dependency.
            var additionalDependencies = newDependencies.Except(formDependencies);
            formDependencies = newDependencies;
            // Dependency state is recomputed from the new set and sent before the units are
            // pushed, so the browser has the column and radio-group types when the units arrive.
            webEditor?.PostMessage("updateDependencyState", CreateDependencyState());
            // Only the newly added dependencies plus the changed one are sent, not the whole set;
            // PushAllDependencies does the full push.
            webEditor?.PushUnitsToBrowser(additionalDependencies.Append(changedElement).ToSet());
        }
        
        void OnWidgetPackagesChanged() => webEditor?.PostMessage("updateWidgetPackages", CustomWidgetsApi.GetCustomWidgetPackages(Form.GetProject()));

        void OnCurrentLanguageChanged(string newLanguageCode) => webEditor?.PostMessage("setLanguage", newLanguageCode);

        void OnActiveProblemsChanged()
        {
            webEditor?.PostMessage("pushProblems", GetActiveProblemsJson());
        }

        string GetActiveProblemsJson()
        {
            // Problems are filtered to this form, converted to plain objects and serialized, so
            // the browser receives a JSON string rather than the objects.
            return ApiUtil.SerializeObject(problemsManager.GetActiveProblemsForDocument(Form).Select(ProblemsUtil.ProblemToObject).ToList());
        }

        /// <summary>
        /// Only the Phone and Tablet layouts of a page's layout are taken as they are; every
        /// other form, or a missing layout, counts as Responsive.
        /// </summary>
        LayoutType GetLayoutType() => (Form as Page)?.LayoutCall.Layout is Layout layout && (layout.LayoutType == LayoutType.Phone || layout.LayoutType == LayoutType.Tablet) ? layout.LayoutType : LayoutType.Responsive;

        /// <summary>
        /// Mapping: Phone layout gives Phone, Tablet gives Tablet, and Responsive (which includes
        /// every non-page form) gives Desktop.
        /// </summary>
        DeviceType GetDeviceTypeFromLayout()
        {
            var layoutType = GetLayoutType();
            return layoutType == LayoutType.Phone ? DeviceType.Phone  :
                   layoutType == LayoutType.Tablet ? DeviceType.Tablet :
                   DeviceType.Desktop;
        }

        IFormBase Form => formEditor.Form;

        /// <summary>
        /// Linear search over all storage objects of the form; it returns null when no object has
        /// the ID.
        /// </summary>
        IDocumentObject GetElement(Guid guid) => Form.ID == guid ? Form : Form.GetAllStorageObjects<IDocumentObject>().FirstOrDefault(o => o.ID == guid);

        public bool IsInNeutralMode => true;

        public bool IsDragging => false;

        public void RefreshContents()
        {
        }

        /// <summary>
        /// Only Delete is offered, and only when exactly one view is selected and it reports that
        /// it can be deleted.
        /// </summary>
        public bool CanHandleEditAction(EditAction action)
        {
            if (action == EditAction.Delete)
            {
                if (formEditor.Selection.GetSingle() is IDeletableView view)
                    return view.CanBeDeleted();
            }
            return false;
        }

        public bool HandleEditAction(EditAction action)
        {
            if (action == EditAction.Delete)
            {
                // The cast assumes the single selection is an IDeletableView, which
                // CanHandleEditAction checks first.
                this.formEditor.DeleteSelection((IDeletableView)this.formEditor.Selection.GetSingle());
                return true;
            }
            return false;
        }

        public void EnsureVisible(IFormsView formsView)
        {
        }

        public void HighlightLayout()
        {
        }

        public void EditCaption(IViewWithCaption viewWithCaption)
        {
            // Views without an element are ignored; otherwise the browser is asked to start inline
            // editing of that element's caption.
            if (viewWithCaption is IHasElement element)
                webEditor?.PostMessage("inlineEdit", element.Element.ID.ToString(), "start");
        }

        public void SetVisible(bool visible)
        {
            if (disposed)
                return;
            // Needs CreateControl to have run, since the browser control is added to browserPanel
            // and OpenPage reads the conditional-visibility button.
            if (visible && webEditor == null)
            {
                webEditor = pool.GetEditor();
                webEditor.OnKeyDown += OnBrowserKeyDown;
                webEditor.OnMessage += OnBrowserMessage;
                webEditor.OnReload += OnBrowserReload;
                webEditor.BrowserClosed += OnBrowserClosed;
                // Developer tools stay enabled if the pooled editor already allowed them, and are
                // also enabled by the developer-view option.
                webEditor.AllowDevTools = webEditor.AllowDevTools || optionProvider.Options.IsOptionSpecified<PageEditorDeveloperViewMode>();
                var etoControl = legacyEmbedder.ToWinForms(webEditor.GetControl());
                etoControl.Dock = DockStyle.Fill;
                browserPanel.Controls.Add(etoControl);
                
                // The page is opened through the GUI executor after the browser control has been
                // added to the panel.
                guiThreadExecutor.ExecuteAsync(OpenPage);
                return;
            }
            // After the first display this only toggles visibility; hiding before any editor
            // exists does nothing.
            webEditor?.SetVisible(visible);
        }

        void OnBrowserClosed()
        {
            // Dropping the reference lets the next SetVisible(true) acquire a new editor; the
            // panel is cleared of the old browser control.
            webEditor = null;
            browserPanel?.Controls.Clear();
        }
        
        void OnBrowserMessage(string message, dynamic data)
        {
            switch (message)
            {
                case "selectionChanged":
                    // An element ID that cannot be parsed clears the browser pick, and Selection
                    // falls back to the form editor's selection.
                    browserSelection = Guid.TryParse((string) data.elementId, out var selectedGuid) ? GetElement(selectedGuid) : null;
                    // Unsubscribed while focusing so that the resulting selection change does not
                    // clear browserSelection or echo the selection back to the browser.
                    formEditor.Selection.Changed -= OnCurrentSelectionChanged;
                    if (this.formEditor.IsInViewMode)
                        formEditor.FocusElement(new FocusInfo(browserSelection, true));
                    formEditor.Selection.Changed += OnCurrentSelectionChanged;
                    break;
                case "doubleClick":
                    // A double click with no parsable element ID opens the form's own properties.
                    formEditor.EditElementProperties(Guid.TryParse((string) data.elementId, out var doubleClickedGuid) ? GetElement(doubleClickedGuid) : Form);
                    break;
                case "contextMenu":
                    ShowContextMenu(Guid.TryParse((string) data.elementId, out var clickedGuid) ? GetElement(clickedGuid) : Form);
                    break;
                case "dragStart":
                    // Records the dragged element and its view so the modeler's drag-drop data
                    // matches what the browser is moving; elements without a movable view are not
                    // recorded.
                    if (Guid.TryParse((string) data.elementId, out var movedGuid) && formEditor.FindView(GetElement(movedGuid)) is IMoveableView view)
                        DragDropUtil.SetLastModelerData(movedGuid, view);
                    break;
                case "dragDrop":
                    // The drop names the target container, the SDK name of its list property and
                    // the insert position; OnElementDragDrop uses them.
                    if (Guid.TryParse((string) data.elementId, out var elementGuid))
                        OnElementDragDrop(elementGuid, (string) data.propertyName, (int) data.index);
                    break;
                case "editClientTemplate":
                    // Only client templates are edited; the template editor is opened on the
                    // "Caption" part with the browser's multiline flag.
                    if (Guid.TryParse((string) data.elementId, out var widgetId) && GetElement(widgetId) is ClientTemplate clientTemplate)
                        new ClientTemplateFormPart(clientTemplate, (bool) data.multiline, "Caption").EditTemplate();
                    break;
            }
        }

        void ShowContextMenu(IDocumentObject element)
        {
            // An empty item list shows no menu at all.
            ToolStripItem[] items = formEditor.GetContextMenuItems(element).ToArray();
            if (!items.Any())
                return;
            var menu = new SingleUseContextMenuStrip();
            menu.Items.AddRange(items);
            menu.Show(Control.MousePosition);
        }

        void OnElementDragDrop(Guid guid, string propertyName, int index)
        {
            var parent = GetElement(guid);
            // Drops onto anything that is not a widget container are ignored.
            if (!(parent is IWidgetContainer container))
                return;
            // The whole insertion runs as one "add widget" undo step on the parent element.
            UndoManager.Do(parent, "add widget", () =>
            {
                // The browser's drag data is read and cleared in one call; if no widget view can
                // be made from it, the undo step inserts nothing.
                if (!(GetDragDropView(container, webEditor?.GetAndClearDragData()) is { } widgetView))
                    return;

                DropZoneUtil.InsertElement(widgetView, parent, () => InsertWidget(container, propertyName, index, widgetView.Widget));

                // The new widget is focused after insertion.
                WidgetConversionUtil.FocusNewWidget(formEditor, widgetView.Widget);
            });
        }

        IWidgetView GetDragDropView(IWidgetContainer container, object dragData)
        {
            // Data already known to the form editor is used as-is. An attribute path instead
            // generates a new attribute widget for the container and wraps it in a view under the
            // container's view. Anything else gives null.
            if (formEditor.GetDragDropObject(dragData) is IWidgetView view)
                return view;
            return dragData is AttributePath attributePath
                ? PlatformWidgetRegistry.CreateView(AttributeWidgetGenerator.GenerateFor(attributePath, container), (IFormsContainerView) formEditor.FindView(container))
                : null;
        }

        void InsertWidget(IFormsElementContainer container, string propertyName, int index, Widget subject)
        {
            // The form itself has no generic widget list, so each form type has its own insertion
            // rule.
            if (container == Form)
            {
                switch (Form)
                {
                    case Page page:
                        // Pages and page templates place the widget as a layout-call argument
                        // named by propertyName; the index is not used for them.
                        page.LayoutCall.AddArgument(propertyName, subject);
                        return;
                    case Layout layout when layout.LayoutCall != null:
                        // A layout that calls another layout receives arguments like a page; a
                        // layout without one holds a single root widget, which is the container
                        // dropped into instead.
                        layout.LayoutCall.AddArgument(propertyName, subject);
                        return;
                    case Snippet snippet:
                        // Snippets and building blocks hold a plain widget list, so the drop index
                        // decides the position.
                        ElementUtil.InsertChild(snippet, snippet.Widgets, index, subject);
                        return;
                    case PageTemplate template:
                        template.LayoutCall.AddArgument(propertyName, subject);
                        return;
                    case BuildingBlock buildingBlock:
                        ElementUtil.InsertChild(buildingBlock, buildingBlock.Widgets, index, subject);
                        return;
                }
                // Reached for form types without a case, and also for layouts without a master
                // layout.
                throw new ArgumentException($"Adding widgets to form of type {Description.Type(Form, false)} is not yet supported");
            }
            // For nested containers, the cached storage type is searched for a list property whose
            // SDK name equals propertyName; the widget is inserted into that list at the given
            // index.
            var type = Database.TypeCache.GetCachedType(container.GetType());
            var property = type.GetProperties(StoragePropertyType.Objects, StorageMoment.Load).FirstOrDefault(p => p.IsList && p.Attribute.SdkName == propertyName);
            if (property == null)
                throw new ArgumentException($"Could not find property {propertyName} in element {type}");
            ElementUtil.InsertChild(container, (IList<Widget>) property.Property.GetValue(container), index, subject);
        }

        void OnBrowserKeyDown(KeyEventArgs keyEvent)
        {
            // Each handled key is marked Handled even when the selection cannot perform the move,
            // so the browser does not process the key as well.
            var keyCode = keyEvent.KeyData;

            switch (keyCode)
            {
                case Keys.F2:
                    if (formEditor.Selection.GetSingle() is IViewWithCaption viewWithCaption && viewWithCaption.Caption.IsCaptionEditable)
                        EditCaption(viewWithCaption);
                    keyEvent.Handled = true;
                    break;
                case Keys.Control | Keys.Left:
                    if (formEditor.Selection.GetSingle() is IMoveLeftRight moveLeft && moveLeft.CanMoveLeft())
                        moveLeft.MoveLeft();
                    keyEvent.Handled = true;
                    break;
                case Keys.Control | Keys.Right:
                    if (formEditor.Selection.GetSingle() is IMoveLeftRight moveRight && moveRight.CanMoveRight())
                        moveRight.MoveRight();
                    keyEvent.Handled = true;
                    break;
                case Keys.Control | Keys.Up:
                    if (formEditor.Selection.GetSingle() is IMoveUpDown moveUp && moveUp.CanMoveUp())
                        moveUp.MoveUp();
                    keyEvent.Handled = true;
                    break;
                case Keys.Control | Keys.Down:
                    if (formEditor.Selection.GetSingle() is IMoveUpDown moveDown && moveDown.CanMoveDown())
                        moveDown.MoveDown();
                    keyEvent.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// A browser reload loses its state, so the whole page state is sent again.
        /// </summary>
        void OnBrowserReload() => OpenPage();

        void OpenPage()
        {
            // Returns when no browser is attached, for example if the browser closed before the
            // scheduled call ran.
            if (webEditor == null)
                return;
            string currentLanguageCode = this.settingsManager.Settings.GetCurrentLanguageCode(Form.GetProject());
            var customWidgets = CustomWidgetsApi.GetCustomWidgetPackages(Form.GetProject());
            var activeProblems = GetActiveProblemsJson();
            // Sends everything the browser needs in one message: form and selection IDs, device,
            // language, highlight toggle, view state, dependency state, widget packages and
            // problems.
            webEditor.PostMessage("openPage", Form.ID.ToString(), SelectionId, currentDeviceType.ToString(), currentLanguageCode, highlightConditionalVisibilityButton.Checked, CreateViewState(), CreateDependencyState(), customWidgets, activeProblems);
        }

        public Control CreateControl()
        {
            // Idempotent: later calls return the same panel, so the panels and toolbar are built
            // only once.
            if (editorControl != null)
                return editorControl;

            editorControl = new Panel { Dock = DockStyle.Fill };
            editorControl.SuspendLayout();
            browserPanel = new Panel {Dock = DockStyle.Fill};
            topPanel = new Panel {Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink};
            editorControl.Controls.Add(browserPanel);
            editorControl.Controls.Add(topPanel);
            // Added before the toolbar; if a warning is needed it is moved to index 0 of topPanel.
            AddOrRemoveThemeSettingsWarning();
            toolBarControl = CreateToolBar();
            topPanel.Controls.Add(toolBarControl);
            editorControl.ResumeLayout(true);

            return editorControl;
        }

        void AddOrRemoveThemeSettingsWarning()
        {
            // Before CreateControl has run there is no panel to change, so the warning is added
            // later by CreateControl itself.
            if (topPanel == null)
                return;
            var project = Form.GetProject();
            // The warning is shown only while the theme has no CSS files, and is removed as soon
            // as one appears; each branch returns early if the warning is already in the wanted
            // state.
            if (themeSettingsManager.ThemeCssFiles.Any())
            {
                if (themeSettingsWarning == null)
                    return;
                guiThreadExecutor.Execute(() =>
                {
                    topPanel.Controls.Remove(themeSettingsWarning);
                    themeSettingsWarning.Dispose();
                    themeSettingsWarning = null;
                });
            }
            else
            {
                if (themeSettingsWarning != null)
                    return;
                guiThreadExecutor.Execute(() =>
                {
                    themeSettingsWarning = new ThemeSettingsWarning(project, themeSettingsManager, fileSystem, fileSystemPluginRegistry, urlResolver) {Dock = DockStyle.Top };
                    topPanel.Controls.Add(themeSettingsWarning);
                    topPanel.Controls.SetChildIndex(themeSettingsWarning, 0);
                });
            }
        }

        Control CreateToolBar()
        {
            // Three columns: 25% left, auto-sized centre, 25% right. The centre strip with the
            // device buttons is added only for responsive forms.
            var panel = new TableLayoutPanel()
            {
                Dock = DockStyle.Top,
                ColumnCount = 3,
                RowCount = 1,
                Height = DpiUtil.DpiAware(28)
            };
            
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25f));

            panel.Controls.Add(CreateLeftToolStrip());

            if (GetLayoutType() == LayoutType.Responsive)
                panel.Controls.Add(CreateCenterToolStrip(), 1, 0);

            panel.Controls.Add(CreateRightToolStrip(), 2, 0);

            return panel;
        }

        ToolStrip CreateLeftToolStrip()
        {
            var toolStrip = new ToolStripEx()
            {
                Anchor = AnchorStyles.Left,
                AutoSize = true,
                GripStyle = ToolStripGripStyle.Hidden,
                TabIndex = 1,
                Margin = DpiUtil.DpiAware(new Padding(0, 0, 0, 2))
            };

            // Its Checked state is the single source for the highlight flag sent in OpenPage and
            // by ToggleConditionalVisibility.
            highlightConditionalVisibilityButton = new ToolStripButton("Show Conditional Visibility", Icons.ConditionalVisibility, (s, e) => ToggleConditionalVisibility());

            toolStrip.Items.Add(PageEditorUtil.CreateDocumentTypeToolStripLabel(Form, iconManager));
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(highlightConditionalVisibilityButton);

            return toolStrip;
        }

        void ToggleConditionalVisibility()
        {
            // The button toggles itself and tells the browser the new state.
            highlightConditionalVisibilityButton.Checked = !highlightConditionalVisibilityButton.Checked;
            webEditor?.PostMessage("highlightConditionalVisibility", highlightConditionalVisibilityButton.Checked);
        }

        ToolStrip CreateCenterToolStrip()
        {
            var toolStrip = new ToolStripEx()
            {
                Anchor = AnchorStyles.None,
                AutoSize = true,
                GripStyle = ToolStripGripStyle.Hidden,
                TabIndex = 2,
                Margin = DpiUtil.DpiAware(new Padding(0, 0, 0, 2))
            };

            devicePhoneButton = new ToolStripButton("", Icons.Phone, (s, e) => ChangeViewport(DeviceType.Phone))
            {
                ToolTipText = "Phone"
            };

            deviceTabletButton = new ToolStripButton("", Icons.Tablet, (s, e) => ChangeViewport(DeviceType.Tablet))
            {
                ToolTipText = "Tablet"
            };

            deviceDesktopButton = new ToolStripButton("", Icons.Desktop, (s, e) => ChangeViewport(DeviceType.Desktop))
            {
                ToolTipText = "Desktop"
            };

            // Device buttons start out showing the device derived from the layout, or the one
            // chosen before the toolbar was rebuilt.
            UpdateDeviceButtonState(currentDeviceType);

            toolStrip.Items.Add(devicePhoneButton);
            toolStrip.Items.Add(deviceTabletButton);
            toolStrip.Items.Add(deviceDesktopButton);

            return toolStrip;
        }

        void ChangeViewport(DeviceType deviceType)
        {
            // The device is stored even without a browser, so OpenPage later opens the page with
            // it.
            currentDeviceType = deviceType;
            webEditor?.PostMessage("setDeviceType", deviceType.ToString());
            UpdateDeviceButtonState(deviceType);
        }

        void UpdateDeviceButtonState(DeviceType deviceType)
        {
            // The device buttons are only created for responsive forms, so for Phone or Tablet
            // layouts they are left untouched.
            if (GetLayoutType() != LayoutType.Responsive)
                return;

            devicePhoneButton.Checked = deviceType == DeviceType.Phone;
            deviceTabletButton.Checked = deviceType == DeviceType.Tablet;
            deviceDesktopButton.Checked = deviceType == DeviceType.Desktop;
        }

        ToolStrip CreateRightToolStrip()
        {
            var toolStrip = new ToolStripEx()
            {
                Anchor = AnchorStyles.Right,
                AutoSize = true,
                GripStyle = ToolStripGripStyle.Hidden,
                TabIndex = 3,
                Margin = DpiUtil.DpiAware(new Padding(0, 0, 0, 2))
            };
            
            // Design mode is this editor and only shows as checked; Structure mode switches the
            // form editor to the structure view.
            toolStrip.Items.Add(new ToolStripButton("Design mode") { Alignment = ToolStripItemAlignment.Right, Checked = true });
            toolStrip.Items.Add(new ToolStripButton("Structure mode", null, (s,e) => formEditor.OpenStructureMode(true)) { Alignment = ToolStripItemAlignment.Right });

            if (optionProvider.Options.IsOptionSpecified<PageEditorDeveloperViewMode>())
            {
                toolStrip.Items.Add(new ToolStripSeparator(){ Alignment = ToolStripItemAlignment.Right});
                toolStrip.Items.Add(new ToolStripButton("Reload", Icons.Refresh, (s,e) =>
                {
                    // With the common modifier held, the browser is reloaded; otherwise every
                    // dependency is pushed again. The file system plugins are synchronized in both
                    // cases.
                    if (keysPressedProvider.CommonModifierPressed)
                        webEditor?.ReloadBrowser();
                    else
                        PushAllDependencies();

                    fileSystemPluginRegistry.Synchronize(Form.GetProject(), SynchronizeMode.Normal);
                }) { Alignment = ToolStripItemAlignment.Right });
                toolStrip.Items.Add(new ToolStripButton("Developer tools", Icons.Wrench, (s,e)=> webEditor.ShowDevTools()) { Alignment = ToolStripItemAlignment.Right});                
            }

            return toolStrip;
        }

        void PushAllDependencies()
        {
            // Recollects the full dependency set and sends all of it, unlike
            // OnDocumentContentsChanged, which sends only the added and changed units.
            formDependencies = new FormBaseDependencyCollector().GetDependencies(Form) ;
            webEditor?.PushUnitsToBrowser(formDependencies);
        }
    }
}
