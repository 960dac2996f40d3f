/*
 * Converts a widget into a plugin widget for export. Widgets that export themselves do so. Every
 * other widget becomes an UnsupportedWidget placeholder whose required message names the widget's
 * type and name.
 */
namespace Zenranix.Modeler.WebUI.PluginWidgets {
	using Forms.ConditionSettings;
	using Forms.Exporter;
	using Forms.Widgets.AttributeWidgets.ReferenceSelectors;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.WebUI.Forms.Widgets;
	using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
	using Zenranix.Modeler.WebUI.PluginWidgets.Builder;
	using Zenranix.Modeler.WebUI.PluginWidgets.Export;
	using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
	public static class PluginWidgetUtil {
		public static PluginWidget ToPluginWidget(IExportContext context, Forms.Elements.IWidgetContainer widgetContainer, IWidget widget) {
			// A widget whose ExportCondition is Never falls through to the placeholder even though
			// it implements custom export.
			if (widget is IExportAsPluginWidget customExport && customExport.ExportCondition != PluginWidgetCondition.Never) {
				return customExport.CreatePluginWidget(context, widgetContainer);
			}
			
			var unsupportedName = Description.Type(widget, true);
			// List views and form-mode reference selectors get a suffix pointing at the
			// unsupported part. A reference selector in any other render mode keeps the bare type
			// description.
			if (widget is ListView) {
				unsupportedName += " (with search or on the select page)";
			} else if (widget is ReferenceSelector {RenderMode: ReferenceSelectorRenderModeType.Form}) {
				unsupportedName += " (with select page)";
			}
			var message = $"Widget {unsupportedName} '{widget.Name}' is not supported in React client";
			var result = new PluginWidgetBuilder(widget.Container, "UnsupportedWidget")
				.WithName(widget.Name)
				.WithProperty(
					"message",
					p => new StringValue(p, message),
					required: true
				);
			// Copying the conditional visibility makes the placeholder follow the same visibility
			// conditions as the widget it replaces.
			if (widget is IConditionallyVisible condVisibility) {
				result.WithConditionalVisibilityFrom(condVisibility);
			}
			return result.Build();
		}
	}
}
