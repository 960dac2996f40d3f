/*
 * Keeps the catalogue of widget types that the form editor offers, indexed by element type and
 * grouped by category name. Init fills it once through RegisterWidgets. RegisterWidget wraps each
 * pair of typed factories in a WidgetType, and Register adds it to both the dictionary and the
 * category multi-dictionary. Lookups turn a widget into its key, which is the custom widget's own
 * Type or its CLR type, and then build views from the stored factories. Custom widget types can be
 * added through Register and are purged from both collections when a project closes. GetCategory
 * filters a category down to the widget types allowed in a given form type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.DropDownButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LinkButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SidebarToggleButtons;
using Wintellect.PowerCollections;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.DataGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using Zenranix.Modeler.WebUI.Forms.Widgets.FileManagers;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Forms.Widgets.Headers;
using Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.DivContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers;
using Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.Tables;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.CheckBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.CheckBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.Labels;
using Zenranix.Modeler.WebUI.Forms.Widgets.Titles;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DatePickers;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.DropDowns;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextAreas;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.TextBoxes;
using Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.NavigationLists;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.GenerateButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportCharts;
using Zenranix.Modeler.WebUI.Forms.Widgets.StaticImageViewers;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Forms.Widgets.VerticalFlows;
using Zenranix.Modeler.WebUI.Properties;
using Zenranix.Modeler.FormEditorControls;
using ResourcesMain = Zenranix.Modeler.Properties.Resources;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	[Export(typeof (IPlugin))]
	[Service]
	internal class WidgetTypeRegistry : PluginBase<WidgetTypeRegistry>
	{
		private static readonly Type PageType = typeof (Page);
		private static readonly Type SnippetType = typeof (Snippet);
		private static readonly Type LayoutType = typeof (Layout);

		/// <summary>
		/// Every form kind a widget can be placed in; RegisterWidget's default leaves out Layout,
		/// so widgets meant for layouts must pass this array or a list that contains LayoutType.
		/// </summary>
		public static readonly Type[] AllFormTypes = new[]
		                                             	{
		                                             		PageType,
		                                             		SnippetType,
		                                             		LayoutType,
		                                             	};

		/// <summary>
		/// Primary index with exactly one WidgetType per element type; Register uses Add, so a
		/// second registration of the same element type throws instead of replacing the first.
		/// </summary>
		private readonly Dictionary<IElementType, WidgetType> widgetTypes = new Dictionary<IElementType, WidgetType>();
		/// <summary>
		/// The false argument is PowerCollections' allowDuplicateValues, so a category holds each
		/// WidgetType at most once; the same WidgetType may still sit under several categories, as
		/// LayoutGrid and ScrollContainer do.
		/// </summary>
		private readonly MultiDictionary<string, WidgetType> widgetTypesByCategory = new MultiDictionary<string, WidgetType>(false);
		public const string LAYOUT_CATEGORY = "Layout";
		public const string COMMON_CATEGORY = "Common";
		public const string CONTAINER_CATEGORY = "Container";
		public const string NAVIGATION_CATEGORY = "Menu";
		public const string DATA_CATEGORY = "Data";
		public const string INPUT_CATEGORY = "Input";
		public const string FILE_CATEGORY = "File";
		public const string BUTTON_CATEGORY = "Button";
		public const string REPORTING_CATEGORY = "Report";
		public const string ADD_ON_CATEGORY = "Add-on";
		private const string GHOST_CATEGORY = "Ghost";

		public override void Init()
		{
			RegisterWidgets();
			// Register only records images for CSharpElementType entries, so custom widget types
			// get their image here through the CustomWidget class instead.
			ImageRegistry.Register(typeof (CustomWidget), Resources.CustomWidget);
		}

		public override void HandleProjectClosed(IProject project)
		{
			base.HandleProjectClosed(project);
			// Custom widget types belong to the open project; dropping them leaves only the
			// built-in types for the next project.
			ClearCustomWidgets();
		}

		public IEnumerable<WidgetType> GetWidgetTypes()
		{
			// Returns a copied list, so callers can enumerate it while custom types are added or
			// cleared.
			return widgetTypes.Values.ToList();
		}

		public WidgetType GetWidgetType(IElementType elementType)
		{
			// The fallback argument is evaluated before the lookup, so CreateWidgetType runs on
			// every call for a CustomWidgetType, even when one is already registered; for any
			// other element type the fallback is null.
			return widgetTypes.GetOrDefault(
				elementType,
				elementType is CustomWidgetType
					? ((CustomWidgetType) elementType).CreateWidgetType()
					: null);
		}

		public WidgetType GetWidgetType(Widget widget)
		{
			return GetWidgetType(CreateWidgetTypeId(widget));
		}

		public IList<CustomWidgetType> GetCustomWidgetTypes()
		{
			// Only custom types present in the dictionary are returned, which means types added
			// through Register and not yet cleared.
			return widgetTypes.Values.Select(t => t.ElementType).OfType<CustomWidgetType>().ToList();
		}

		private static IElementType CreateWidgetTypeId(Widget widget)
		{
			var customWidget = widget as CustomWidget;
			// Lookups rely on CSharpElementType comparing equal by the wrapped type, because a
			// fresh instance is created on every call.
			return customWidget != null
			       	? customWidget.Type
			       	: new CSharpElementType(widget.GetType());
		}

		public IWidgetView CreateView(IFormsContainerView containerView, Widget widget)
		{
			// A null widget yields a null view without a lookup; otherwise the registered
			// createView delegate builds the view.
			return widget == null
			       	? null
			       	: GetWidgetType(widget).CreateView(containerView, widget);
		}

		public void Register(string categoryName, WidgetType widgetType)
		{
			// Only CLR-backed widget types have a class to attach the image to; custom types are
			// skipped here and covered by the CustomWidget image registered in Init.
			var csharpElementType = widgetType.ElementType as CSharpElementType;
			if (csharpElementType != null)
			{
				ImageRegistry.Register(csharpElementType.CSharpType, widgetType.Image);
			}
			// The dictionary add runs first, so a duplicate element type throws before the
			// category collection is touched and the two collections stay consistent.
			widgetTypes.Add(widgetType.ElementType, widgetType);
			widgetTypesByCategory.Add(categoryName, widgetType);
		}

		/**
			* @param category Category where the widget is located in
			* @param caption Caption for the widget
			* @param image Image for the widget
			* @param createInstance Called when the widget is instantiated
			* @param createView Called when the widget should be drawn
			* @param allowedFormTypes Form types this widget may be used in
			*/
		internal void RegisterWidget<TWidget>(
			string category, string caption, Image image,
			Func<IWidgetContainer, TWidget> createInstance,
			Func<IFormsContainerView, TWidget, IWidgetView> createView,
			IEnumerable<Type> allowedFormTypes = null)
			where TWidget : Widget
		{
			// Without an explicit list, a widget is allowed in pages and snippets but not layouts,
			// which is why the data, input and file widgets never show up in a layout.
			allowedFormTypes = allowedFormTypes ?? new[] {PageType, SnippetType};
			var widgetType = new CSharpElementType(typeof (TWidget));
			// The view delegate is wrapped to cast the untyped Widget back to TWidget, so the view
			// factory is only valid for widgets of the type it was registered with.
			Register(
				category,
				new WidgetType(
					widgetType,
					caption,
					image,
					createInstance,
					(v, w) => createView(v, (TWidget) w),
					allowedFormTypes));
		}

		private void AddWidgetToCategory<TWidget>(string category)
			where TWidget : Widget
		{
			// Puts an already registered WidgetType under an extra category; the indexer throws if
			// TWidget was not registered first, so this must run after that type's RegisterWidget
			// call.
			widgetTypesByCategory.Add(
				category,
				widgetTypes[new CSharpElementType(typeof (TWidget))]);
		}

		public void ClearCustomWidgets()
		{
			// The matches are copied to a list first because removing entries while enumerating
			// the dictionary's values would throw.
			foreach (var widgetType in widgetTypes.Values.Where(w => w.ElementType is CustomWidgetType).ToList())
			{
				widgetTypes.Remove(widgetType.ElementType);
			}

			// Keys and matching values are both snapshotted, and removal goes through the
			// collection the indexer returns for each category.
			foreach (var category in widgetTypesByCategory.Keys.ToList())
			{
				foreach (var widgetType in widgetTypesByCategory[category].Where(w => w.ElementType is CustomWidgetType).ToList())
				{
					widgetTypesByCategory[category].Remove(widgetType);
				}
			}
		}

		private void RegisterWidgets()
		{
			// Clearing first lets Init run again without Add throwing on element types that are
			// already registered.
			widgetTypes.Clear();
			// Somehow widgetTypesByCategory.Clear() fails, so that's why the KeyValuePairs are used
			widgetTypesByCategory.Clear();
			RegisterNavigationWidgets();
			RegisterCommonWidgets();
			RegisterDataWidgets();
			// Layout widgets must be registered before container widgets, because
			// RegisterContainerWidgets re-files LayoutGrid and ScrollContainer under Container
			// through AddWidgetToCategory.
			RegisterLayoutWidgets();
			RegisterContainerWidgets();
			RegisterMemberWidgets();
			RegisterFileWidgets();
			RegisterButtonWidgets();
			RegisterReportingWidgets();

			// The ghost category name is private, so no caller outside this class can name it in
			// GetCategory, yet its widget type still resolves by element type.
			RegisterGhostWidgets();
		}

		private void RegisterNavigationWidgets()
		{
			// Navigation widgets get AllFormTypes, so they are also offered when editing layouts.
			RegisterWidget<MenuBar>(
				NAVIGATION_CATEGORY,
				"Menu bar",
				ResourcesMain.Navigation,
				f => new MenuBar(f),
				(v, w) => new MenuBarView(v, w),
				AllFormTypes);
			RegisterWidget<NavigationTree>(
				NAVIGATION_CATEGORY,
				"Navigation tree",
				ResourcesMain.NavigationTree,
				f => new NavigationTree(f),
				(v, w) => new NavigationTreeView(v, w),
				AllFormTypes);
			RegisterWidget<SimpleMenuBar>(
				NAVIGATION_CATEGORY,
				"Simple menu bar",
				ResourcesMain.mobile,
				f => new SimpleMenuBar(f),
				(v, w) => new SimpleMenuBarView(v, w),
				AllFormTypes);
		}

		private void RegisterDataWidgets()
		{
			// Data widgets pass no form types and so default to pages and snippets only.
			RegisterWidget<DataView>(
				DATA_CATEGORY,
				"Data view",
				ResourcesMain.MxDataView,
				f => new DataView(f),
				(v, w) => new DataViewView(v, w));
			RegisterWidget<DataGrid>(
				DATA_CATEGORY,
				"Data grid",
				ResourcesMain.MxDataGrid,
				f => new DataGrid(f, true),
				(v, w) => new DataGridView(v, w));
			RegisterWidget<TemplateGrid>(
				DATA_CATEGORY,
				"Template grid",
				ResourcesMain.TemplateGrid,
				f => new TemplateGrid(f, true),
				(v, w) => new TemplateGridView(v, w));
			RegisterWidget<ListView>(
				DATA_CATEGORY,
				"List view",
				ResourcesMain.ListView,
				f => new ListView(f),
				(v, w) => new ListViewView(v, w));
		}

		private void RegisterCommonWidgets()
		{
			// Every common widget is allowed in all three form kinds.
			RegisterWidget<DynamicText>(
				COMMON_CATEGORY,
				"Text",
				Resources.Text,
				f => new DynamicText(f, true),
				(v, w) => new DynamicTextView(v, w),
				AllFormTypes);
			RegisterWidget<StaticImageViewer>(
				COMMON_CATEGORY,
				"Image",
				Resources.StaticImageViewer,
				f => new StaticImageViewer(f),
				(v, w) => new StaticImageViewerView(v, w),
				AllFormTypes);
			RegisterWidget<Label>(
				COMMON_CATEGORY,
				"Label",
				ResourcesMain.MxLabel,
				f => new Label(f, true),
				(v, w) => new LabelView(v, w),
				AllFormTypes);
			RegisterWidget<SnippetCallWidget>(
				COMMON_CATEGORY,
				"Snippet call",
				Resources.Snippet,
				f => new SnippetCallWidget(f),
				(v, w) => new SnippetCallWidgetView(v, w),
				AllFormTypes);
			RegisterWidget<Title>(
				COMMON_CATEGORY,
				"Page title",
				ResourcesMain.Title,
				f => new Title(f),
				(v, w) => new TitleView(v, w),
				AllFormTypes);
		}

		private void RegisterLayoutWidgets()
		{
			RegisterWidget<LayoutGrid>(
				LAYOUT_CATEGORY,
				"Layout grid",
				Resources.Columns,
				f => new LayoutGrid(f),
				(v, w) => new LayoutGridView(v, w),
				AllFormTypes);
			// Limited to pages and layouts, so a snippet editor never offers the scroll container.
			RegisterWidget<ScrollContainer>(
				LAYOUT_CATEGORY,
				"Scroll container",
				Resources.ScrollContainer,
				f => new ScrollContainer(f, true),
				(v, w) => new ScrollContainerView(v, w),
				new[] {PageType, LayoutType});
			// Placeholder, Header and Sidebar toggle pass only LayoutType, so they are offered
			// only when editing a layout.
			RegisterWidget<Placeholder>(
				LAYOUT_CATEGORY,
				"Placeholder",
				Resources.PlaceholderWidget,
				f => new Placeholder(f),
				(v, w) => new PlaceholderView(v, w),
				ObjectUtil.Singleton(LayoutType));
			RegisterWidget<Header>(
				LAYOUT_CATEGORY,
				"Header",
				ResourcesMain.MobileHeader,
				f => new Header(f),
				(v, w) => new HeaderView(v, w),
				ObjectUtil.Singleton(LayoutType));
			RegisterWidget<SidebarToggleButton>(
				LAYOUT_CATEGORY,
				"Sidebar toggle",
				Resources.SidebarToggle,
				f => new SidebarToggleButton(f, true),
				(v, w) => new SidebarToggleButtonView(v, w),
				ObjectUtil.Singleton(LayoutType));
		}

		private void RegisterContainerWidgets()
		{
			// LayoutGrid was already registered under Layout, so it is only filed again here.
			AddWidgetToCategory<LayoutGrid>(CONTAINER_CATEGORY);
			// The category constant doubles as the caption, so this widget is listed as
			// "Container".
			RegisterWidget<DivContainer>(
				CONTAINER_CATEGORY, CONTAINER_CATEGORY, Resources.DivContainer,
				f => new DivContainer(f),
				(v, w) => new DivContainerView(v, w),
				AllFormTypes);
			RegisterWidget<GroupBox>(
				CONTAINER_CATEGORY,
				"Group box",
				ResourcesMain.MxFormTitle,
				f => new GroupBox(f, true),
				(v, w) => new GroupBoxView(v, w),
				AllFormTypes);
			// Unlike its neighbours, Tab container passes no form types and so defaults to pages
			// and snippets.
			RegisterWidget<TabContainer>(
				CONTAINER_CATEGORY,
				"Tab container",
				ResourcesMain.MxTabControl,
				f => new TabContainer(f, true),
				(v, w) => new TabContainerView(v, w));
			// ScrollContainer keeps its page and layout restriction in this category too, because
			// the restriction lives on the shared WidgetType.
			AddWidgetToCategory<ScrollContainer>(CONTAINER_CATEGORY);
			RegisterWidget<Table>(
				CONTAINER_CATEGORY,
				"Table",
				ResourcesMain.MxTable,
				f => new Table(f),
				(v, w) => new TableView(v, w),
				AllFormTypes);
			RegisterWidget<NavigationList>(
				CONTAINER_CATEGORY,
				"Navigation list",
				ResourcesMain.NavigationList,
				f => new NavigationList(f),
				(v, w) => new NavigationListView(v, w),
				AllFormTypes);
			// Both split panes are still registered, so widgets of these types still resolve to a
			// type and a view.
			RegisterWidget<HorizontalSplitPane>(
				CONTAINER_CATEGORY,
				"Horizontal split pane (deprecated)",
				ResourcesMain.MxHorizontalSplitPane,
				f => new HorizontalSplitPane(f),
				(v, w) => new HorizontalSplitPaneView(v, w),
				AllFormTypes);
			RegisterWidget<VerticalSplitPane>(
				CONTAINER_CATEGORY,
				"Vertical split pane (deprecated)",
				ResourcesMain.MxVerticalSplitPane,
				f => new VerticalSplitPane(f),
				(v, w) => new VerticalSplitPaneView(v, w),
				AllFormTypes);
		}

		private void RegisterMemberWidgets()
		{
			// Input widgets go into INPUT_CATEGORY, and each uses the default page and snippet
			// restriction.
			RegisterWidget<TextBox>(
				INPUT_CATEGORY,
				"Text box",
				ResourcesMain.MxTextBox,
				f => new TextBox(f),
				(v, w) => new TextBoxView(v, w));
			RegisterWidget<TextArea>(
				INPUT_CATEGORY,
				"Text area",
				ResourcesMain.MxTextArea,
				f => new TextArea(f),
				(v, w) => new TextAreaView(v, w));
			RegisterWidget<DropDown>(
				INPUT_CATEGORY,
				"Drop down",
				ResourcesMain.MxDropDown,
				f => new DropDown(f),
				(v, w) => new DropDownView(v, w));
			RegisterWidget<CheckBox>(
				INPUT_CATEGORY,
				"Check box",
				ResourcesMain.MxCheckBox,
				f => new CheckBox(f),
				(v, w) => new CheckBoxView(v, w));
			RegisterWidget<RadioButtonGroup>(
				INPUT_CATEGORY,
				"Radio buttons",
				Resources.ui_radio_button,
				f => new RadioButtonGroup(f),
				(v, w) => new RadioButtonGroupView(v, w));
			RegisterWidget<DatePicker>(
				INPUT_CATEGORY,
				"Date picker",
				ResourcesMain.MxDatePicker,
				f => new DatePicker(f),
				(v, w) => new DatePickerView(v, w));
			RegisterWidget<ReferenceSelector>(
				INPUT_CATEGORY,
				"Reference selector",
				ResourcesMain.reference_selector,
				f => new ReferenceSelector(f),
				(v, w) => new ReferenceSelectorView(v, w));
			RegisterWidget<ReferenceSetSelector>(
				INPUT_CATEGORY,
				"Reference set selector",
				ResourcesMain.reference_set_selector,
				f => new ReferenceSetSelector(f, true),
				(v, w) => new ReferenceSetSelectorView(v, w));
			RegisterWidget<InputReferenceSetSelector>(
				INPUT_CATEGORY,
				"Input reference set selector",
				Resources.InputReferenceSetSelector,
				f => new InputReferenceSetSelector(f),
				(v, w) => new InputReferenceSetSelectorView(v, w));
		}

		private void RegisterFileWidgets()
		{
			// File widgets use the default form types, so none are offered in layouts.
			RegisterWidget<FileManager>(
				FILE_CATEGORY,
				"File manager",
				ResourcesMain.MxFileManager,
				f => new FileManager(f, true),
				(v, w) => new FileManagerView(v, w));
			RegisterWidget<ImageUploader>(
				FILE_CATEGORY,
				"Image uploader",
				ResourcesMain.MxImageUploader,
				f => new ImageUploader(f, true),
				(v, w) => new ImageUploaderView(v, w));
			RegisterWidget<DynamicImageViewer>(
				FILE_CATEGORY,
				"Image viewer",
				Resources.DynamicImageViewer,
				f => new DynamicImageViewer(f),
				(v, w) => new DynamicImageViewerView(v, w));
		}

		private void RegisterButtonWidgets()
		{
			// Action, Link, Drop-down, Sign out and Sync buttons are allowed everywhere; Save,
			// Cancel, New and Close page use the default page and snippet restriction.
			RegisterWidget<ActionButton>(
				BUTTON_CATEGORY,
				"Action button",
				Resources.ButtonAction,
				f => new ActionButton(f, true),
				(v, w) => new ActionButtonView(v, w),
				AllFormTypes);
			RegisterWidget<SaveButton>(
				BUTTON_CATEGORY,
				"Save button",
				ResourcesMain.forms_button_save,
				f => new SaveButton(f, true),
				(v, w) => new SaveButtonView(v, w));
			RegisterWidget<CancelButton>(
				BUTTON_CATEGORY,
				"Cancel button",
				ResourcesMain.forms_button_cancel,
				f => new CancelButton(f, true),
				(v, w) => new CancelButtonView(v, w));
			RegisterWidget<NewButton>(
				BUTTON_CATEGORY,
				"New button",
				ResourcesMain.forms_button_new,
				f => new NewButton(f, true),
				(v, w) => new NewButtonView(v, w));
			RegisterWidget<LinkButton>(
				BUTTON_CATEGORY,
				"Link button",
				ResourcesMain.forms_button_link,
				f => new LinkButton(f, true),
				(v, w) => new LinkButtonView(v, w),
				AllFormTypes);
			RegisterWidget<BackButton>(
				BUTTON_CATEGORY,
				"Close page button",
				ResourcesMain.forms_button_back,
				f => new BackButton(f, true),
				(v, w) => new BackButtonView(v, w));
			RegisterWidget<DropDownButton>(
				BUTTON_CATEGORY,
				"Drop-down button",
				ResourcesMain.forms_button_drop_down,
				f => new DropDownButton(f, true),
				(v, w) => new DropDownButtonView(v, w),
				AllFormTypes);
			RegisterWidget<LogoutButton>(
				BUTTON_CATEGORY,
				"Sign out button",
				ResourcesMain.forms_button_logout,
				f => new LogoutButton(f, true),
				(v, w) => new LogoutButtonView(v, w),
				AllFormTypes);
			RegisterWidget<SyncButton>(
				BUTTON_CATEGORY,
				"Sync button",
				Resources.Sync,
				f => new SyncButton(f, true),
				(v, w) => new SyncButtonView(v, w),
				AllFormTypes);
		}

		private void RegisterReportingWidgets()
		{
			// Report widgets use the default form types.
			RegisterWidget<BasicReport>(
				REPORTING_CATEGORY,
				"Report grid",
				ResourcesMain.MxMatrixWidget,
				f => new BasicReport(f, true),
				(v, w) => new BasicReportView(v, w));

			RegisterWidget<ReportChart>(
				REPORTING_CATEGORY,
				"Report chart",
				ResourcesMain.chart_bar,
				f => new ReportChart(f),
				(v, w) => new ReportChartView(v, w));
			// Reuses the drop-down image, but the image is registered against ReportDropDown's own
			// class, so it has an entry separate from DropDown's.
			RegisterWidget<ReportDropDown>(
				REPORTING_CATEGORY,
				"Report parameter",
				ResourcesMain.MxDropDown,
				f => new ReportDropDown(f),
				(v, w) => new ReportDropDownView(v, w));

			// The factory reads the project's default language code when the widget is created, so
			// the container passed in must already belong to a project.
			RegisterWidget<ReportDateRangeSelector>(
				REPORTING_CATEGORY,
				"Report date parameter",
				ResourcesMain.MxDatePicker,
				f => new ReportDateRangeSelector(f, f.GetProject().Settings.LanguageSettings.DefaultLanguageCode),
				(v, w) => new ReportDateRangeSelectorView(v, w));

			RegisterWidget<ReportButton>(
				REPORTING_CATEGORY,
				"Generate report button",
				ResourcesMain.reportbutton,
				f => new ReportButton(f, f.GetProject().Settings.LanguageSettings.DefaultLanguageCode),
				(v, w) => new ReportButtonView(v, w));
		}

		private void RegisterGhostWidgets()
		{
			// Registered with a null image and AllFormTypes, and only reachable through its
			// element type, since its category cannot be named by callers.
			RegisterWidget<VerticalFlow>(
				GHOST_CATEGORY,
				"Vertical flow",
				null,
				f => new VerticalFlow(f),
				(v, w) => new VerticalFlowView(v, w),
				AllFormTypes);
		}

		public WidgetTypeCategory GetCategory(string categoryName, bool isDropdownMenu, Type formType)
		{
			// This local shadows the field of the same name and holds the category's collection,
			// not the element type index.
			var widgetTypes = widgetTypesByCategory[categoryName];
			// The Where is deferred, so the filter runs whenever the result is enumerated. For
			// example, "Layout" with typeof(Snippet) yields only Layout grid, since Scroll
			// container allows Page and Layout and the other three allow Layout alone.
			return new WidgetTypeCategory(categoryName, isDropdownMenu, widgetTypes.Where(w => w.FormTypes.Contains(formType)));
		}
	}
}
