/*
 * Exports list views as JSON through a widget exporter, but only when the enable-react option is
 * given. The service's constructor stores its dependencies in static fields so that the static
 * TryExport can reach them. WidgetContextProxy adapts the export context to the widget context the
 * exporter expects.
 */
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;

namespace Zenranix.Modeler.WebUI.React
{
	[Service]
	internal class ReactExport : GuiPluginBase
	{
		private static IOptionProvider optionProvider;
		private static IWidgetExporter widgetExporter;

		public ReactExport(IOptionProvider optionProvider, IWidgetExporter widgetExporter)
		{
			ReactExport.optionProvider = optionProvider;
			ReactExport.widgetExporter = widgetExporter;
		}

		public override void Init()
		{
		}

		public static bool TryExport(ListView listView, IExportContext context, out string json)
		{
			// Before the service is constructed the option provider is null, so export is refused
			// with null JSON.
			if (optionProvider == null || !optionProvider.Options.IsOptionSpecified<EnableReactOption>())
			{
				json = null;
				return false;
			}
			return widgetExporter.TryExport(listView, new WidgetContextProxy(context), out json);
		}
	}

	internal class WidgetContextProxy : IWidgetContext
	{
		private readonly IExportContext context;

		public WidgetContextProxy(IExportContext context)
		{
			this.context = context;
		}

		public string ResolveId(IWidget element)
		{
			return context.GetExportID(element);
		}
	}
}
