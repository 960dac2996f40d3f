/*
 * Hosts an embedded, pooled browser that renders a web document for visual editing inside a
 * WinForms control, and relays events between that browser and the form editor. The constructor
 * works out the layout and device type from the document, builds the toolbar and subscribes to
 * selection, view-state, theme and document-change events. EnableBrowser then borrows a browser
 * from the pool, wires its callbacks and opens the document with the current device, selection id
 * and list/tab view state. Browser callbacks carry element GUIDs, which GetElement resolves back
 * to document objects; the work is then dispatched to the form editor through the GUI thread
 * executor. Selection travels both ways: an editor change clears the local selection and pushes an
 * id to the browser, while a browser change stores the element and focuses it in the editor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Properties;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Properties;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Widgets;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.DropZones;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Mappers.WebPage;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.WebPageEditors
{
	/// <summary>
	/// Implements IPageEditor by handing rendering to a browser from IWebPageEditorPool; several
	/// IPageEditor members are empty, and Paste is the only edit action handled.
	/// </summary>
	internal class WebPageEditor : UserControl, IPageEditor
	{
		/// <summary>
		/// Fallback returned by GetLayoutDeviceType for any layoutType other than Responsive,
		/// Tablet or Phone.
		/// </summary>
		private const DeviceType DEFAULT_DEVICE_TYPE = DeviceType.Desktop;

		private readonly FormBase form;
		private readonly FormEditor formEditor;
		private readonly IWebPageEditorPool webPageEditorPool;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IThemeSettingsManager themeSettingsManager;
		private readonly IOptionProvider optionProvider;
		private readonly IKeysPressedProvider keysPressedProvider;
		private readonly FormView formView;

		private readonly Panel webBrowserPanel;

		/// <summary>
		/// Null until EnableBrowser(true) borrows one from the pool, and set back to null by
		/// OnBrowserClosed, which is why other members call it with null-conditional access.
		/// </summary>
		private IWebPageEditorBrowser webBrowser;

		/// <summary>
		/// Element last picked in the browser; while set it takes precedence over the editor
		/// selection in Selection, and OnCurrentSelectionChanged clears it.
		/// </summary>
		private IDocumentObject selectionElement;
		/// <summary>
		/// Property name the browser reported with its selection; Paste is offered only when it is
		/// non-empty, and it names the list InsertWidget adds to.
		/// </summary>
		private string selectionPropertyName;
		private LayoutType layoutType;
		/// <summary>
		/// layoutDeviceType is the device implied by the page's layout, while currentDeviceType is
		/// the device the browser shows, which the device buttons can change on their own.
		/// </summary>
		private DeviceType layoutDeviceType;
		private DeviceType currentDeviceType;
		private Control toolBar;
		private ToolStripButton devicePhoneButton;
		private ToolStripButton deviceTabletButton;
		private ToolStripButton deviceDesktopButton;
		private ThemeSettingsWarning themeSettingsWarning;

		public WebPageEditor(FormBase form, FormEditor formEditor, IWebPageEditorPool webPageEditorPool,
			IGuiThreadExecutor guiThreadExecutor, IThemeSettingsManager themeSettingsManager,
			IOptionProvider optionProvider, IKeysPressedProvider keysPressedProvider, FormView formView)
		{
			this.form = form;
			this.formEditor = formEditor;
			this.webPageEditorPool = webPageEditorPool;
			this.guiThreadExecutor = guiThreadExecutor;
			this.themeSettingsManager = themeSettingsManager;
			this.optionProvider = optionProvider;
			this.keysPressedProvider = keysPressedProvider;
			this.formView = formView;
			
			// layoutType must be set first, because GetLayoutDeviceType and CreateToolBar both
			// switch on it.
			layoutType = GetLayoutType();
			layoutDeviceType = currentDeviceType = GetLayoutDeviceType();

			SuspendLayout();
			AutoScaleMode = AutoScaleMode.Font;

			webBrowserPanel = new Panel { Dock = DockStyle.Fill };
			Controls.Add(webBrowserPanel);
			AddOrRemoveThemeSettingsWarning();
			toolBar = CreateToolBar();
			Controls.Add(toolBar);
			ResumeLayout(false);
			PerformLayout();

			// EditorClosed later detaches the selection, theme and document handlers added here.
			formEditor.Selection.Changed += OnCurrentSelectionChanged;
			formView.ViewState.Changed += OnViewStateChanged;
			themeSettingsManager.SettingsChanged += AddOrRemoveThemeSettingsWarning;
			form.GetProject().DocumentContentsChanged += OnDocumentContentsChanged;
		}

		/// <summary>
		/// Detaches from the editor selection, theme manager and project events so they stop
		/// calling into this control after it closes.
		/// </summary>
		internal void EditorClosed()
		{
			formEditor.Selection.Changed -= OnCurrentSelectionChanged;
			themeSettingsManager.SettingsChanged -= AddOrRemoveThemeSettingsWarning;
			form.GetProject().DocumentContentsChanged -= OnDocumentContentsChanged;
		}

		/// <summary>
		/// Shows a top-docked warning while the theme settings lack a theme CSS files setting, and
		/// removes and disposes it once the setting exists; the null checks keep a call that finds
		/// the warning already in the right state from doing anything.
		/// </summary>
		private void AddOrRemoveThemeSettingsWarning()
		{
			// Read before the lambda so the warning is created for this form's project.
			var project = form.GetProject();
			var hasThemeCssFilesSetting = themeSettingsManager.GetThemeSettings().HasThemeCssFilesSetting();
			if (hasThemeCssFilesSetting)
			{
				if (themeSettingsWarning != null)
				{
					guiThreadExecutor.Execute(() =>
					{
						Controls.Remove(themeSettingsWarning);
						themeSettingsWarning.Dispose();
						themeSettingsWarning = null;
					});
				}
			}
			else
			{
				if (themeSettingsWarning == null)
				{
					guiThreadExecutor.Execute(() =>
					{
						themeSettingsWarning = new ThemeSettingsWarning(project, themeSettingsManager)
						{
							Dock = DockStyle.Top
						};
						Controls.Add(themeSettingsWarning);
						// Moves the warning to the front of the Controls collection, ahead of the
						// panel and toolbar.
						Controls.SetChildIndex(themeSettingsWarning, 0);
					});
				}
			}
		}

		/// <summary>
		/// The first enable borrows and opens a browser; later calls only toggle its visibility
		/// through the pool, and a disable with no browser does nothing.
		/// </summary>
		public void EnableBrowser(bool enable)
		{
			if (enable && webBrowser == null)
			{
				webBrowser = webPageEditorPool.GetWebBrowserControl();
				webBrowser.SelectionChanged += OnBrowserSelectionChanged;
				webBrowser.OnElementDoubleClick += OnElementDoubleClick;
				webBrowser.OnElementContextMenu += OnElementContextMenu;
				webBrowser.OnElementDragDrop += OnElementDragDrop;
				webBrowser.OnBrowserDragStart += OnBrowserDragStart;
				webBrowser.OnBrowserKeyDown += OnBrowserKeyDown;
				webBrowser.OnBrowserEditClientTemplate += OnBrowserEditClientTemplate;
				webBrowser.OnBrowserClosed += OnBrowserClosed;

				// Removes any previously hosted browser control so the panel holds only the new
				// one.
				webBrowserPanel.Controls.Clear();
				webBrowserPanel.Controls.Add(webBrowser.Control);

				// Opening with the current device, selection id and view state makes the browser
				// start in the same state as the editor.
				webBrowser.Open(form, currentDeviceType, SelectionId, CreateWebViewState());
			}
			else
			{
				if (webBrowser != null)
					webPageEditorPool.SetVisible(webBrowser, enable);
			}
		}

		/// <summary>
		/// Detaches all eight handlers and drops the reference, so the next EnableBrowser(true)
		/// borrows and opens a browser again.
		/// </summary>
		private void OnBrowserClosed()
		{
			webBrowser.SelectionChanged -= OnBrowserSelectionChanged;
			webBrowser.OnElementDoubleClick -= OnElementDoubleClick;
			webBrowser.OnElementContextMenu -= OnElementContextMenu;
			webBrowser.OnElementDragDrop -= OnElementDragDrop;
			webBrowser.OnBrowserDragStart -= OnBrowserDragStart;
			webBrowser.OnBrowserKeyDown -= OnBrowserKeyDown;
			webBrowser.OnBrowserEditClientTemplate -= OnBrowserEditClientTemplate;
			webBrowser.OnBrowserClosed -= OnBrowserClosed;

			webBrowser = null;
		}

		/// <summary>
		/// Returns the form itself when the GUID is the form's own ID, otherwise the first storage
		/// object with that ID, or null when none matches.
		/// </summary>
		private IDocumentObject GetElement(Guid guid)
		{
			return form.ID == guid ? form : form.GetAllStorageObjects<IDocumentObject>().FirstOrDefault(o => o.ID == guid);
		}
	
		/// <summary>
		/// Clearing selectionElement makes Selection fall back to the editor's selection, whose id
		/// is then sent to the browser; clearing the property name disables Paste until the browser
		/// reports a selection again.
		/// </summary>
		private void OnCurrentSelectionChanged()
		{
			selectionPropertyName = "";
			selectionElement = null;
			webBrowser?.SetSelection(SelectionId);
		}

		/// <summary>
		/// The handler is detached around FocusElement so the editor selection change it causes
		/// does not run OnCurrentSelectionChanged and wipe the element and property name just
		/// stored.
		/// </summary>
		private void OnBrowserSelectionChanged(Guid newSelectionId, string propertyName)
		{
			guiThreadExecutor.Execute(() =>
			{
				formEditor.Selection.Changed -= OnCurrentSelectionChanged;
				selectionPropertyName = propertyName;
				selectionElement = GetElement(newSelectionId);
				// Focusing the editor happens only in view mode; otherwise only the local
				// selection is updated.
				if (formEditor.IsInViewMode)
					formEditor.FocusElement(new FocusInfo(selectionElement, true));
				formEditor.Selection.Changed += OnCurrentSelectionChanged;
			});
		}

		private void OnElementDoubleClick(Guid guid)
		{
			guiThreadExecutor.Execute(() => formEditor.EditElementProperties(GetElement(guid)));
		}

		/// <summary>
		/// A new menu is built for each request from the editor's items for the resolved element
		/// and shown at the current mouse position.
		/// </summary>
		private void OnElementContextMenu(Guid guid)
		{
			guiThreadExecutor.Execute(() =>
			{
				var menu = new SingleUseContextMenuStrip();
				var element = GetElement(guid);
				var contextMenuItems = formEditor.GetContextMenuItems(element);
				foreach (var menuItem in contextMenuItems)
					menu.Items.Add(menuItem);
				menu.Show(MousePosition);
			});
		}

		/// <summary>
		/// Drops are accepted only onto elements that resolve to an IWidgetContainer; the whole
		/// insertion runs inside UndoManager.Do under the label "add widget".
		/// </summary>
		private void OnElementDragDrop(Guid guid, string propertyName, int index, object dragData)
		{
			var container = GetElement(guid) as IWidgetContainer;
			if (container == null)
				return;

			guiThreadExecutor.Execute(() => UndoManager.Do(container, "add widget", () =>
			{
				var subject = GetDragDropView(container, dragData);
				// Drag data that yields no widget view ends the drop without inserting anything.
				if (subject == null)
					return;

				DropZoneUtil.InsertElement(subject, container, () => InsertWidget(container, propertyName, index, subject.Widget));
				WidgetConversionUtil.FocusNewWidget(formEditor, subject.Widget);
			}));
		}

		/// <summary>
		/// Accepts either an object the editor turns into an IWidgetView or an AttributePath, from
		/// which a widget view is generated for the container; any other data gives null.
		/// </summary>
		private IWidgetView GetDragDropView(IWidgetContainer container, object dragData)
		{
			var subject = formEditor.GetDragDropObject(dragData) as IWidgetView;
			if (subject != null)
				return subject;

			var attributePath = dragData as AttributePath;
			if (attributePath != null)
				return AttributePathUtil.GenerateWidgetView(attributePath, container, (IFormsContainerView)formEditor.FindView(container));

			return null;
		}

		/// <summary>
		/// When the container is the document root, the target depends on the document type: pages
		/// and page templates add the widget as the layout call argument named by propertyName and
		/// ignore index, while snippets and building blocks insert at index into their widget list.
		/// </summary>
		private void InsertWidget(IFormsElementContainer container, string propertyName, int index, global::Zenranix.Modeler.WebUI.Forms.Widgets.Widget subject)
		{
			if (container == form)
			{
				switch (form)
				{
					case Page page:
						page.LayoutCall.AddArgument(propertyName, subject, true);
						return;
					// A layout with a layout call gets an argument like a page; otherwise the
					// widget is inserted at index into its own widgets. Layouts whose content is
					// not WebLayoutContent reach the default branch and throw.
					case Layout layout when layout.Content is WebLayoutContent webLayoutContent:
						if (webLayoutContent.LayoutCall != null)
						{
							webLayoutContent.LayoutCall.AddArgument(propertyName, subject, true);
							return;
						}
						ElementUtil.InsertChild(layout, webLayoutContent.Widgets, index, subject, true);
						return;
					case Snippet snippet:
						ElementUtil.InsertChild(snippet, snippet.Widgets, index, subject, true);
						return;
					case PageTemplate pageTemplate:
						pageTemplate.LayoutCall.AddArgument(propertyName, subject, true);
						return;
					case BuildingBlock buildingBlock:
						ElementUtil.InsertChild(buildingBlock, buildingBlock.Widgets, index, subject, true);
						return;
					default:
						throw new ArgumentException("Adding widgets to form of type " + form.Type(false) + " is not yet supported");
				}
			}

			// For nested containers, propertyName is matched against the SdkName of a list-valued
			// standard source property found through TypeCache; e.g. propertyName "widgets"
			// selects the list property whose SdkName is "widgets", and the widget is inserted
			// there at index.
			var cachedType = TypeCache.GetCachedType(container.GetType());
			var cachedProperty = cachedType.GetProperties(StoragePropertyType.Standard, StorageMoment.Source, true).FirstOrDefault(p => (p.IsList && p.Attribute.SdkName == propertyName));
			if (cachedProperty == null)
				throw new ArgumentException($"Could not find property {propertyName} in element {cachedType}");

			ElementUtil.InsertChild(container, (IList<global::Zenranix.Modeler.WebUI.Forms.Widgets.Widget>) cachedProperty.Property.GetValue(container), index, subject, true);
		}

		/// <summary>
		/// Records the GUID and view with DragDropUtil only when the element's view is movable;
		/// other elements leave no modeler drag data.
		/// </summary>
		private void OnBrowserDragStart(Guid guid)
		{
			var movableView = formEditor.FindView(GetElement(guid)) as IMoveableView;
			if (movableView != null)
				DragDropUtil.SetLastModelerData(guid, movableView);
		}

		/// <summary>
		/// F2 starts caption editing and Ctrl+arrow keys move the single selected view; a matching
		/// key is marked handled even when the view cannot perform the action.
		/// </summary>
		private void OnBrowserKeyDown(KeyEventArgs keyEvent)
		{
			const Keys F2 = Keys.F2;

			if (keyEvent.KeyData == F2)
			{
				var viewWithCaption = formEditor.Selection.GetSingle() as IViewWithCaption;
				if (viewWithCaption != null && viewWithCaption.Caption.IsCaptionEditable)
					formEditor.EditCaption(viewWithCaption);
				keyEvent.Handled = true;
			}
			else if (keyEvent.KeyData == (Keys.Control | Keys.Left))
			{
				var view = formEditor.Selection.GetSingle() as IMoveLeftRight;
				if (view != null && view.CanMoveLeft())
					view.MoveLeft();
				keyEvent.Handled = true;
			}
			else if (keyEvent.KeyData == (Keys.Control | Keys.Right))
			{
				var view = formEditor.Selection.GetSingle() as IMoveLeftRight;
				if (view != null && view.CanMoveRight())
					view.MoveRight();
				keyEvent.Handled = true;
			}
			else if (keyEvent.KeyData == (Keys.Control | Keys.Up))
			{
				var view = formEditor.Selection.GetSingle() as IMoveUpDown;
				if (view != null && view.CanMoveUp())
					view.MoveUp();
				keyEvent.Handled = true;
			}
			else if (keyEvent.KeyData == (Keys.Control | Keys.Down))
			{
				var view = formEditor.Selection.GetSingle() as IMoveUpDown;
				if (view != null && view.CanMoveDown())
					view.MoveDown();
				keyEvent.Handled = true;
			}
		}

		/// <summary>
		/// Only ClientTemplate elements open the template editor; other GUIDs are ignored.
		/// </summary>
		public void OnBrowserEditClientTemplate(Guid guid, bool multiline)
		{
			var template = GetElement(guid) as ClientTemplate;
			if (template != null)
				guiThreadExecutor.Execute(() => new ClientTemplateFormPart(template, multiline, "Caption", null).EditTemplate());
		}

		/// <summary>
		/// Only a page whose layout has WebLayoutContent of type Phone or Tablet gets a fixed type;
		/// e.g. a page on a Tablet layout gives Tablet, which GetLayoutDeviceType maps to
		/// DeviceType.Tablet, while every other document gives Responsive.
		/// </summary>
		private LayoutType GetLayoutType()
		{
			var webLayoutContent = (form as Page)?.LayoutCall.Layout?.Content as WebLayoutContent;
			if (webLayoutContent != null)
			{
				if (webLayoutContent.LayoutType == LayoutType.Phone || webLayoutContent.LayoutType == LayoutType.Tablet)
				{
					return webLayoutContent.LayoutType;
				}
			}
			return LayoutType.Responsive;
		}

		private DeviceType GetLayoutDeviceType()
		{
			switch (layoutType)
			{
				case LayoutType.Responsive:
					return DeviceType.Desktop;
				case LayoutType.Tablet:
					return DeviceType.Tablet;
				case LayoutType.Phone:
					return DeviceType.Phone;
				default:
					return DEFAULT_DEVICE_TYPE;
			}
		}

		/// <summary>
		/// Precedence: the element picked in the browser, then the element of a single editor
		/// selection that has one, then the form itself.
		/// </summary>
		private IDocumentObject Selection => selectionElement ?? (formEditor.Selection.GetSingle() as IHasElement)?.Element ?? form;
		private string SelectionId => Selection.ID.ToString();

		/// <summary>
		/// A responsive layout gets a three-column table whose 50% outer columns centre the device
		/// buttons in column 1, with the editor strip in column 2; fixed layouts get only the
		/// editor strip and no device buttons.
		/// </summary>
		private Control CreateToolBar()
		{
			const int EDITOR_TOOLBAR_INDEX = 2;

			var editorToolStrip = CreateEditorToolStrip();

			if (layoutType == LayoutType.Responsive)
			{
				return new TableLayoutPanel
				{
					Dock = DockStyle.Top,
					ColumnCount = 3,
					RowCount = 1,
					AutoSize = true,
					AutoSizeMode = AutoSizeMode.GrowAndShrink,
					ColumnStyles =
					{
						new ColumnStyle(SizeType.Percent, 50),
						new ColumnStyle(SizeType.AutoSize),
						new ColumnStyle(SizeType.Percent, 50),
					},
					Controls = {{CreateDeviceToolStrip(), 1, 0}, {editorToolStrip, EDITOR_TOOLBAR_INDEX, 0}}
				};
			}
			else
			{
				return editorToolStrip;
			}
		}

		private ToolStrip CreateDeviceToolStrip()
		{
			const int DEVICE_TOOLBAR_INDEX = 1;

			var toolStrip = new ToolStripEx
			{
				ClickThrough = true,
				GripStyle = ToolStripGripStyle.Hidden,
				TabIndex = DEVICE_TOOLBAR_INDEX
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
			// Checks the button matching the layout's device before the strip is shown.
			UpdateDeviceButtonState(layoutDeviceType);
			toolStrip.Items.AddRange(new ToolStripItem[] { devicePhoneButton, deviceTabletButton, deviceDesktopButton });

			return toolStrip;
		}

		/// <summary>
		/// Switches the browser's device and records it in currentDeviceType, which the next Open
		/// uses.
		/// </summary>
		private void ChangeViewport(DeviceType deviceType)
		{
			webBrowser?.SetDeviceType(deviceType);
			UpdateDeviceButtonState(deviceType);
		}

		private void UpdateDeviceButtonState(DeviceType deviceType)
		{
			// For fixed layouts the device buttons do not exist, so only currentDeviceType
			// changes.
			currentDeviceType = deviceType;
			if (layoutType == LayoutType.Responsive)
			{
				devicePhoneButton.Checked = deviceType == DeviceType.Phone;
				deviceTabletButton.Checked = deviceType == DeviceType.Tablet;
				deviceDesktopButton.Checked = deviceType == DeviceType.Desktop;
			}
		}

		/// <summary>
		/// "Design mode" is a checked button with no click action, and "Structure mode" opens the
		/// C# editor; Reload and developer tools are added only when the developer view option is
		/// given.
		/// </summary>
		private ToolStrip CreateEditorToolStrip()
		{
			var toolStrip = new ToolStripEx
			{
				ClickThrough = true,
				GripStyle = ToolStripGripStyle.Hidden,
				TabIndex = 2
			};
			toolStrip.Items.Add(new ToolStripButton("Design mode", null) { Checked = true, Alignment = ToolStripItemAlignment.Right });
			toolStrip.Items.Add(new ToolStripButton("Structure mode", null, (s, e) => formEditor.OpenCSharpEditor()) { Alignment = ToolStripItemAlignment.Right });
			toolStrip.Items.Add(new ToolStripSeparator { Alignment = ToolStripItemAlignment.Right });

			if (optionProvider.Options.IsOptionSpecified<PageEditorDeveloperViewMode>())
			{
				// Developer mode
				toolStrip.Items.Add(new ToolStripButton("Reload", Icons.Refresh, (s, e) =>
				{
					// With a common modifier held, the browser is reloaded and reopened with the
					// current device, selection and view state; otherwise only the model is
					// reloaded. Theme settings are refreshed in both cases.
					if (keysPressedProvider.CommonModifierPressed)
					{
						webBrowser.ReloadBrowser();
						webBrowser.Open(form, currentDeviceType, SelectionId, CreateWebViewState());
					}
					else
					{
						webBrowser.ReloadModel();
					}

					themeSettingsManager.RefreshThemeSettings(false, false);
				}) { Alignment = ToolStripItemAlignment.Right });

				toolStrip.Items.Add(new ToolStripButton("Developer tools", Icons.Wrench, (s, e) => webBrowser.ShowDevTools()) { Alignment = ToolStripItemAlignment.Right });
			}

			return toolStrip;
		}

		#region IPageEditor Members

		public bool IsInNeutralMode => true;

		public void RefreshContents()
		{
		}

		/// <summary>
		/// Paste is offered only when the browser reported a property, the selection is an element
		/// container and the clipboard gives exactly one copy that is a widget view.
		/// </summary>
		public bool CanHandleEditAction(EditAction action)
		{
			if (action == EditAction.Paste)
			{
				if (string.IsNullOrEmpty(selectionPropertyName))
				{
					return false;
				}

				var copiedSelection = ModelerGui.Instance.Clipboard.Select(o => o.GetCopy()).ToList();

				return Selection is IFormsElementContainer && copiedSelection.Count == 1 && copiedSelection[0] is IWidgetView;
			}

			return false;
		}

		/// <summary>
		/// The casts rely on the conditions CanHandleEditAction tests; the pasted widget is
		/// inserted at index 0 of the selected property.
		/// </summary>
		public bool HandleEditAction(EditAction action)
		{
			if (action == EditAction.Paste)
			{
				if (string.IsNullOrEmpty(selectionPropertyName))
				{
					return false;
				}

				var copiedSelection = ModelerGui.Instance.Clipboard.Select(o => o.GetCopy()).ToList();
				var container = (IFormsElementContainer)Selection;
				var subject = ((IWidgetView)copiedSelection[0]).Widget;
				InsertWidget(container, selectionPropertyName, 0, subject);
				return true;
			}

			return false;		
		}

		/// <summary>
		/// Starts inline editing in the browser for views that carry an element; other views, or a
		/// missing browser, leave it without effect.
		/// </summary>
		public void EditCaption(IViewWithCaption viewWithCaption)
		{
			var hasElement = viewWithCaption as IHasElement;

			if (hasElement != null)
				webBrowser?.StartInlineEditing(hasElement.Element);
		}

		public void EnsureVisible(IFormsView formsView)
		{
		}

		public void HighlightLayout()
		{
		}

		#endregion

		#region Util

		/// <summary>
		/// Collects each list view's id with its active template id, or "" when none is set, and
		/// each tab container's id with its active tab page id; the tab lambda returns null for
		/// containers without a view or an active index.
		/// </summary>
		private WebViewState CreateWebViewState()
		{
			var listView = form.GetAllStorageObjects<ListView>().Select(l => new { id = l.ID.ToString(), activeTemplateId = (formView.ViewState.Get(l, ListView.ACTIVE_TEMPLATE_STATE_KEY) as ListViewTemplate)?.ID.ToString() ?? "" }).ToArray();
			var tabContainers = form.GetAllStorageObjects<TabContainer>().SelectNotNull(tabContainer =>
			{
				var index = formEditor.FindView<TabContainerView>(tabContainer)?.ActivePageIndex;
				if (index == null) return null;
				return new { id = tabContainer.ID.ToString(), activeTabId = tabContainer.TabPages[index.Value].ID.ToString() };
			}).ToArray();

			return new WebViewState()
			{
				listView = listView,
				tabContainer = tabContainers
			};
		}

		/// <summary>
		/// Keeps the browser's active list templates and tab pages in step with the editor's view
		/// state.
		/// </summary>
		private void OnViewStateChanged()
		{
			webBrowser?.SetViewState(CreateWebViewState());
		}

		/// <summary>
		/// Every document change recomputes layoutType, but the toolbar is rebuilt only when the
		/// implied device changes; e.g. moving a page from a responsive layout to a Phone layout
		/// turns Desktop into Phone, so only the editor strip remains and the browser switches to
		/// Phone.
		/// </summary>
		private void OnDocumentContentsChanged(IDocument document)
		{
			layoutType = GetLayoutType();
			var newLayoutDeviceType = GetLayoutDeviceType();
			if (newLayoutDeviceType != layoutDeviceType)
			{
				layoutDeviceType = newLayoutDeviceType;
				SuspendLayout();
				Controls.Remove(toolBar);
				toolBar = CreateToolBar();
				Controls.Add(toolBar);
				// Runs after CreateToolBar so that, for a responsive layout, the new device
				// buttons exist before their check state is set.
				ChangeViewport(newLayoutDeviceType);
				ResumeLayout();
			}
		}

		#endregion
	}
}
