/*
 * Builds the page-editor view of a custom widget and its right-click tasks. The constructor picks
 * the content layout. If the JS extension manager supplies a preview definition, that preview is
 * shown. Otherwise the view shows a header over a row of views, one per render-mode value found in
 * the widget's properties, or the header alone or over the type's image. That content is wrapped
 * in a labeled helper, which then does all sizing, placing, painting and child handling.
 * RegisterTasks filters the widget's properties by the visible keys and adds menus by value type,
 * followed by the update actions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.NanoflowSettings;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.WidgetPackages;
using Zenranix.ModelSDK.CustomWidgets;
using WidgetValueTypeEnum = Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.Types.WidgetValueTypeEnum;
using Pens = System.Drawing.Pens;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
	/// <summary>
	/// Shows a custom widget inside an outlined frame and exposes its value views as children to
	/// the forms container.
	/// </summary>
	public class CustomWidgetView : OutlinedWidgetView<CustomWidget>, IHelpTextProvider, IFormsContainerView
	{
		/// <summary>
		/// Given as the weight of every value view placed in the row, so all cells share the same
		/// sizing rule.
		/// </summary>
		private static readonly QualifiedLength autoSize = new QualifiedLength(-1, UnitEnum.Pixels);
		/// <summary>
		/// Both services are resolved once per type and shared by every instance of this view.
		/// </summary>
		private static readonly IWidgetJsExtensionManager extensionManager = ServiceLocator.Resolve<IWidgetJsExtensionManager>();
		private static readonly IIconManager iconManager = ServiceLocator.Resolve<IIconManager>();

		/// <summary>
		/// The inner content without the label; kept apart because Paint outlines its rectangle
		/// when no custom preview is used.
		/// </summary>
		private readonly IViewHelper contentViewHelper;
		/// <summary>
		/// The outermost helper (label plus content); sizing, location, painting and children all
		/// go through it.
		/// </summary>
		private readonly IViewHelper viewHelper;
		private readonly bool renderCustomPreview;

		[UsedImplicitly]
		public CustomWidgetView(IFormsContainerView container, CustomWidget widget) : base(container, widget)
		{
			// The widget's preview is asked for with the current theme and the Studio Pro version (major, minor, patch).
			var modelerVersion = Zenranix.Modeler.Utility.Versioning.ModelerVersion.GetNumericVersion();
			var previewDefinition = extensionManager.GetPreviewProperties(widget, ThemeManager.CurrentTheme == Zenranix.Modeler.Theming.Theme.Dark,
				new[] { modelerVersion.Major, modelerVersion.Minor, modelerVersion.Build });
			// A preview definition replaces the whole generated layout, so the header and value
			// rows below are not built in that case.
			this.renderCustomPreview = previewDefinition.HasValue;
			if (this.renderCustomPreview)
			{
				this.contentViewHelper = PreviewViewHelper.Create(previewDefinition.Value, this);
			}
			else
			{
				// A null type means the widget's definition could not be found, so the header
				// shows the error icon and no right icon.
				var widgetType = this.Element.FindDeclaredWidgetType();
				var headerViewHelper = new HeaderViewHelper(new HeaderViewHelper.HeaderConfig
				{
					Icon = widgetType == null ? Icons.Error : widgetType.Icon,
					RightIcon = widgetType?.PhoneGapEnabled == true ? Icons.HybridMobile : null,
					BackgroundColor = PageEditorColors.CustomWidgetBackgroundBrush,
					BorderColor = Pens.Transparent,
					TextBrush = Brushes.Black,
					Text = this.Element.Type.Name
				});

				// With a properties view, values follow that view's structure and visibility;
				// without one, every property is walked in the type's declared order.
				var properties = extensionManager.GetProperties(this.Element.Object);
				var containers = properties.HasValue
					? GetWidgetContainers(properties.Value, this.Element.Object).ToArray()
					: GetAllWidgetContainers(this.Element.Object).ToArray();
				if (containers.Any())
				{
					// Passed by reference so each value view can advance one counter shared across
					// the whole row.
					var index = 0;
					var viewHelperAndWeights = containers
						.Select(value => new CustomWidgetValueView(this, value, ref index, this.RenderCompact, value.GetFullCaption))
						.Select(view => new ViewHelperAndWeight(autoSize, view.AsViewHelper()));
					var rowViewHelper = new RowViewHelper(viewHelperAndWeights.ToArray());
					this.contentViewHelper = new TopBottomViewHelper(
						headerViewHelper,
						rowViewHelper,
						true);
				}
				else
				{
					// With no render-mode values, the header stands alone, or sits above the
					// type's image when it has one.
					this.contentViewHelper = widgetType?.Image == null
						? headerViewHelper
						: new TopBottomViewHelper(headerViewHelper, new ImageViewHelper(widgetType.Image), true);
				}
			}

			// A label template is given only when the widget has the Label system property; the
			// helper also returns the caption that can be edited in place.
			var (viewHelper, editableCaption) = LabeledViewHelper.Create(
				this.Element.HasSystemProperty(SystemPropertyEnum.Label)
					? this.Element.LabelTemplate
					: null,
				this.contentViewHelper);
			this.viewHelper = viewHelper;

			this.Caption = editableCaption;
		}

		public IEditableCaption Caption { get; }

		public override IElementType ElementType => Element.Type;
		/// <summary>
		/// The width is always the full maxWidth; only the height comes from the helper, and it is
		/// valid only after CalculateSize has run.
		/// </summary>
		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			this.viewHelper.CalculateSize(graphics, maxWidth);
			return new Size(maxWidth, this.viewHelper.Rectangle.Height);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			this.viewHelper.SetLocation(graphics, location);
		}

		/// <summary>
		/// The base frame is painted first and the content on top; the thin border around the
		/// generated content comes last so nothing covers it.
		/// </summary>
		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			this.viewHelper.Paint(graphics);
			if (!this.renderCustomPreview)
			{
				graphics.DrawRectangle(FormsDraw.LinePen, this.contentViewHelper.Rectangle);
			}
		}

		protected override void PaintOutline(Graphics graphics)
		{
			base.PaintOutline(graphics);
			ConditionallyWidgetViewHelper.PaintConditionOutline(graphics, this);
		}

		/// <summary>
		/// Children come from the view helper tree, not from the widget's model objects.
		/// </summary>
		IEnumerable<IView> IContainerView.GetChildren(bool onlyVisible)
		{
			return this.viewHelper.GetChildren();
		}

		IView IContainerView.DeleteChild(IMoveableView childView)
		{
			return viewHelper.RemoveChild(childView);
		}

		public override void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, Point location)
		{
			base.RegisterTasks(registry, tabbedEditor, location);
			TaskRegistry gotoMenu = null;
			string propertiesCategory = null;

			// The menu and category are created on first use, so a widget with no matching
			// properties adds no empty "Go to" menu or empty category.
			TaskRegistry GetGotoMenu()
			{
				return gotoMenu ?? (gotoMenu = registry.RegisterMenu("Go to", "Go to", null));
			}

			string GetPropertiesCategory()
			{
				return propertiesCategory ?? (propertiesCategory = registry.RegisterCategory("Widget properties", 0f));
			}

			// Only properties whose key is in the computed visible set get tasks; value types not
			// listed in the switch get none.
			var visiblePropertiesKeys = extensionManager.ComputeProperties(this.Element.Object);
			EnumerableUtil.ForEach(this.Element.Object.Properties.Where(property => visiblePropertiesKeys.HasProperty(property.Type.Key)),
				property =>
				{
					switch (property.Value.Type.Type)
					{
						case WidgetValueTypeEnum.Action:
							CreateActionPropertyMenu(registry, GetPropertiesCategory(), property);
							break;
						case WidgetValueTypeEnum.Attribute:
							CreateAttributePropertyMenu(registry, GetPropertiesCategory(), property);
							break;
						case WidgetValueTypeEnum.DataSource:
							CreateDataSourcePropertyMenu(registry, GetPropertiesCategory(), property);
							break;
						case WidgetValueTypeEnum.Entity:
							CreateGotoEntityItem(GetGotoMenu(), property);
							break;
						case WidgetValueTypeEnum.Microflow:
							CreateGotoMicroflowItem(GetGotoMenu(), property);
							break;
						case WidgetValueTypeEnum.Page:
							CreateGotoFormItem(GetGotoMenu(), property);
							break;
						case WidgetValueTypeEnum.Nanoflow:
							CreateGotoNanoflowItem(GetGotoMenu(), property);
							break;
					}
				});

			var declaredWidgetType = this.Element.FindDeclaredWidgetType();
			// Both condition task sets need the declared type. Editability tasks also need the
			// Editability key to be visible, and visibility tasks are only for plugin widgets.
			if (declaredWidgetType != null)
			{
				if (visiblePropertiesKeys.HasProperty(SystemPropertyEnumUtil.GetKey(SystemPropertyEnum.Editability)))
				{
					ConditionallyEditableUtil.RegisterTasks(registry, this.Element);
				}
				if (declaredWidgetType.PluginWidget)
				{
					ConditionallyVisibleUtil.RegisterTasks(registry, this.Element);
				}
			}

			// The action is enabled only when the type loaded and the widget is out of date. If
			// the type is null, it is disabled with "Widget could not be loaded"; if the type
			// loaded and is current, the reason is "Widget is up to date".
			registry.RegisterAction("Update widget", () => { this.Element.UpdateDefinition(declaredWidgetType); }, "Update widget", Result.Conditional(declaredWidgetType != null && !this.Element.IsWidgetUpToDate(declaredWidgetType), declaredWidgetType != null ? "Widget is up to date" : "Widget could not be loaded"));
			// Registered with no condition, so it is offered even when this widget's type could
			// not be loaded.
			registry.RegisterAction("Update all widgets", () => CustomWidget.UpdateAllWidgets(this.Element.GetProject()), "Update widget", null);
		}

		void CreateGotoEntityItem(ITaskRegistry registry, WidgetProperty p)
		{
			// The caption gets the entity id in brackets when the path has an end point; for
			// example a caption "Item" with id X becomes "Item (X)".
			var entityId = p.Value.EntityPath?.EndPointId;
			var entityText = entityId == null ? "" : $" ({entityId})";
			AddGotoEntityMenuItem(registry,
				p.GetCaption() + entityText,
				entityId);
		}

		static void CreateGotoFormItem(ITaskRegistry registry, WidgetProperty p)
		{
			// The page id is shown in the caption, but the action is enabled only when the page
			// itself is set.
			var pageText = p.Value.PageId == null ? "" : $" ({p.Value.PageId})";
			registry.RegisterAction(p.GetCaption() + pageText,
				() => DocumentUtil.Edit(p.Value.Page), "", Result.Conditional(p.Value.Page != null, "No page selected"),
				Icons.Page.ToEtoImage());
		}

		void CreateGotoMicroflowItem(ITaskRegistry registry, WidgetProperty p)
		{
			// The id is resolved against the element both for the enabled check and on click. The
			// disabled reason tells apart an unset id and an id that no longer resolves.
			registry.RegisterAction(
				p.GetCaption() + (p.Value.MicroflowId == null ? "" : $" ({p.Value.MicroflowId})"),
				() => DocumentUtil.Edit(p.Value.MicroflowId?.Resolve(Element)), "",
				Result.Conditional(p.Value.MicroflowId?.Resolve(Element) != null, p.Value.MicroflowId != null ? "No valid microflow selected" : "No microflow selected"),
				iconManager.GetLegacyIcon(typeof(Microflow), IconSize.Small).ToEtoImage());
		}

		void CreateGotoNanoflowItem(ITaskRegistry registry, WidgetProperty p)
		{
			registry.RegisterAction(
				p.GetCaption() + (p.Value.NanoflowId == null ? "" : $" ({p.Value.NanoflowId})"),
				() => DocumentUtil.Edit(p.Value.NanoflowId?.Resolve(Element)), "",
				Result.Conditional(p.Value.NanoflowId?.Resolve(Element) != null, p.Value.NanoflowId != null ? "No valid nanoflow selected" : "No nanoflow selected"),
				iconManager.GetLegacyIcon(typeof(Nanoflow), IconSize.Small).ToEtoImage());
		}

		/// <summary>
		/// Microflow and nanoflow sources add their own tasks, and a null source gets a disabled
		/// placeholder; any other source type adds nothing from the switch.
		/// </summary>
		void CreateDataSourcePropertyMenu(ITaskRegistry registry, string category, WidgetProperty p)
		{
			var menuRegistry = registry.RegisterMenu(category, p.GetCaption());
			switch (p.Value.DataSource)
			{
				case MicroflowSource microflowSource:
					microflowSource.MicroflowSettings.RegisterTasks(menuRegistry, true);
					break;
				case NanoflowSource nanoflowSource:
					nanoflowSource.RegisterNanoflowTasks(menuRegistry, true);
					break;
				case null:
					menuRegistry.RegisterAction("No data source selected", () => { }, "",
						Result.Failure("No data source selected"));
					break;
			}

			// The entity link is added for any source type that reports an entity id, not only the
			// ones handled above.
			if (p.Value.DataSource?.EntityId != null)
			{
				AddGotoEntityMenuItem(menuRegistry, $"Go to entity ({p.Value.DataSource.EntityId})", p.Value.DataSource.EntityId);
			}

			// The dialog edits p.Value inside a transaction named after the property caption.
			menuRegistry.RegisterAction(
				"Select data source...",
				() => FormSpecUtil.ShowDialogInTransaction(new WidgetDataSourceFormPart.WidgetDataSourceFormSpec(p.GetCaption(), p.Value), p.Value, $"set {p.GetCaption()}"),
				registry.RegisterCategory("Select data source", 35f));
		}

		static void CreateActionPropertyMenu(ITaskRegistry registry, string category, WidgetProperty p)
		{
			// The getter and setter pair lets the shared action tasks read and replace the
			// property's action in place.
			ClientActionUtil.RegisterTasks(registry.RegisterMenu(category, p.GetCaption()),
				PointerUtil.New(() => p.Value.Action, v => p.Value.Action = v), true);
		}

		static void CreateAttributePropertyMenu(ITaskRegistry registry, string category, WidgetProperty p)
		{
			var menuRegistry = registry.RegisterMenu(category, p.GetCaption());
			var entityText = p.Value.AttributePath == null ? "" : $" ({p.Value.AttributePath})";
			AttributePathUtil.RegisterGotoAttributeMenuItem(p, "Go to attribute" + entityText,
				menuRegistry.RegisterCategory("Attribute info", 20f),
				p.Value.AttributePath, menuRegistry);
			menuRegistry.RegisterAction(
				"Select attribute...",
				() => UndoManager.Do(p, "select attribute", () =>
				{
					// Variable attributes set SourceTarget, while direct paths set AttributePath,
					// so each branch writes a different field.
					if (p.Value.UsesVariableAttributes())
					{
						var nodes = p.Value.GetVariableAttributeNodes();
						var selectorResult = CommonSelectors.Select<AttributeOfVariable>("Select Attribute...", nodes, p.Value.AttributeTarget);

						if (selectorResult.HasValue)
						{
							p.Value.SourceTarget = selectorResult.Value;
						}
					}
					else
					{
						var nodes = p.Value.GetDirectAttributeNodes();
						var selectorResult = CommonSelectors.Select<AttributePath>("Select Attribute...", nodes, p.Value.AttributePath);

						if (selectorResult.HasValue)
						{
							p.Value.AttributePath = selectorResult.Value;
						}
					}
				}),
				menuRegistry.RegisterCategory("Edit attribute", 30f));
		}

		/// <summary>
		/// The entity is resolved again at click time and the null check guards it, so an entity
		/// that vanished after the menu was built opens nothing.
		/// </summary>
		void AddGotoEntityMenuItem(ITaskRegistry registry, string caption, EntityIdentifier entityId)
		{
			registry.RegisterAction(caption,
				() =>
				{
					var entity = entityId?.Resolve(Element);
					if (entity != null)
					{
						DocumentUtil.Edit(entity.GetDocument(), new FocusInfo(entity, true));
					}
				},
				registry.RegisterCategory("Go to entity", 25f),
				Result.Conditional(entityId?.Resolve(Element) != null, entityId != null ? "No valid entity selected" : "No entity selected"),
				iconManager.GetLegacyIcon(typeof(Entity), IconSize.Small).ToEtoImage());
		}

		/// <summary>
		/// Walks the properties view recursively. Properties without a resolved value yield
		/// nothing, render-mode values yield themselves, and any other value recurses into each of
		/// its objects.
		/// </summary>
		static IEnumerable<WidgetValue> GetWidgetContainers(CustomWidgetPropertiesView propertiesView, WidgetObject widgetObject)
		{
			return propertiesView
				.AllProperties()
				.SelectMany(view =>
				{
					WidgetValue value = widgetObject.ResolveProperty(view.Key)?.Value;

					if (value == null)
					{
						return new WidgetValue[0];
					}

					if (value.Type.Type == WidgetValueTypeEnum.RenderMode)
					{
						return new[] {value};
					}

					// Object i is paired with ObjectProperties[i], so the view must have an entry
					// for every object in the value.
					return value.Objects.SelectMany((o, index) => GetWidgetContainers(view.ObjectProperties[index].Properties, o));
				});
		}

		/// <summary>
		/// Used when no properties view exists. Properties are ordered by their type's position in
		/// the declared list, and nested objects are searched in full.
		/// </summary>
		private static IEnumerable<WidgetValue> GetAllWidgetContainers(WidgetObject widgetObject)
		{
			return widgetObject.Properties
				.OrderBy(p => widgetObject.Type.PropertyTypes.IndexOf(p.Type))
				.Select(p => p.Value)
				.SelectMany<WidgetValue, WidgetValue>(v =>
				{
					IEnumerable<WidgetValue> value = v.Type.Type != WidgetValueTypeEnum.RenderMode
						? v.Objects.SelectMany(GetAllWidgetContainers)
						: new[] {v};
					return value;
				});
		}
	}
}
