// Builds a plugin widget for the export, written from its callers (PluginWidgetUtil's placeholder for a widget the
// React client lacks, the buttons that export themselves): the widget of a client-side type name, its name, its
// property values and the conditional visibility of the widget it stands for; and the widget that registers the local
// variables of a page or snippet (the web and native page writers).
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues.Native;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.PluginWidgets.Builder
{
	public sealed class PluginWidgetBuilder
	{
		readonly PluginWidget widget;

		/// <summary>
		/// The widget gets the version the registry knows for the name (core widgets have ""), and a tab index when
		/// its type has one.
		/// </summary>
		public PluginWidgetBuilder(IWidgetContainer container, string pluginWidgetName)
		{
			var type = PluginBase<PluginWidgetTypeRegistry>.Instance.Get(pluginWidgetName, "");
			var hasTabIndex = type.Successful && type.Value.HasTabIndex;
			widget = new PluginWidget(container, pluginWidgetName, "", hasTabIndex);
		}

		public PluginWidgetBuilder WithName(string name)
		{
			widget.Name = name;
			return this;
		}

		/// <summary>
		/// Adds the property with the value made for it. A value that comes out null is left out, unless the
		/// property is required: it is then written as null.
		/// </summary>
		public PluginWidgetBuilder WithProperty(string key, Func<PluginWidgetProperty, PropertyValue> createValue, bool required = false)
		{
			var property = new PluginWidgetProperty(widget) { Key = key };
			var value = createValue(property);
			if (value == null && !required)
				return this;
			property.Value = value;
			widget.Properties.Add(property);
			return this;
		}

		/// <summary>
		/// The widget is visible under the same conditions as the given element (a copy of its settings).
		/// </summary>
		public PluginWidgetBuilder WithConditionalVisibilityFrom(IConditionallyVisible conditionallyVisible)
		{
			var settings = conditionallyVisible.ConditionalVisibilitySettings;
			widget.ConditionalVisibilitySettings = settings?.MakeCopy(widget);
			return this;
		}

		/// <summary>
		/// A string property, left out when the value is null as in WithProperty. The JS writers lay out every key
		/// alike, so multilineKey (the key on a line of its own) changes nothing in what is written.
		/// </summary>
		public PluginWidgetBuilder WithStringProperty(string key, string value, bool required = false, bool multilineKey = false)
		{
			return WithProperty(key, p => value == null ? null : new StringValue(p, value), required);
		}

		/// <summary>
		/// A text template with parameters (a caption); the value holds a copy, the widget keeps its own.
		/// </summary>
		public PluginWidgetBuilder WithDynamicTextProperty(string key, ClientTemplate template)
		{
			return WithProperty(key, p =>
			{
				if (template == null)
					return null;
				var value = new DynamicTextValue(p);
				value.Value = template.MakeCopy(value);
				return value;
			});
		}

		/// <summary>
		/// A text without parameters (a tooltip), written in the export's language.
		/// </summary>
		public PluginWidgetBuilder WithStaticTextProperty(string key, Text text, bool multilineKey = false)
		{
			return WithProperty(key, p => text == null ? null : new TextValue(p, text));
		}

		/// <summary>
		/// The icon, left out when there is none.
		/// </summary>
		public PluginWidgetBuilder WithIconProperty(string key, Icon icon)
		{
			return WithProperty(key, p => icon == null ? null : new IconValue(p, icon));
		}

		public PluginWidgetBuilder WithActionProperty(string key, ClientAction action, bool multilineKey = false)
		{
			return WithProperty(key, p => action == null ? null : new ActionValue(p, action));
		}

		/// <summary>
		/// What the exporter writes of every web widget, taken from the widget this one stands for: its name, class,
		/// style, tab index and conditional visibility. A tooltip (hasTooltip) is a property of its own.
		/// </summary>
		public PluginWidgetBuilder WithCommonPropertiesFrom(Widget source, bool multilineKey = false, bool hasTooltip = false)
		{
			widget.Name = source.Name;
			widget.Class = source.Class;
			widget.Style = source.Style;
			if (source.HasTabIndex)
				widget.TabIndex = source.TabIndex;
			if (source is IConditionallyVisible conditionallyVisible)
				WithConditionalVisibilityFrom(conditionallyVisible);
			return this;
		}

		/// <summary>
		/// What a native widget takes from the widget it stands for: its name, its classes as native styles, its
		/// conditional visibility and, when given, its placement on the page (e.g. "Header").
		/// </summary>
		public PluginWidgetBuilder WithNativeCommonPropertiesFrom(Widget source, IExportContext context, string placement)
		{
			widget.Name = source.Name;
			WithProperty("style", p => new NativeClassValue(p, source.Class ?? ""));
			if (source is IConditionallyVisible conditionallyVisible)
				WithConditionalVisibilityFrom(conditionallyVisible);
			return WithStringProperty("placement", placement);
		}

		/// <summary>
		/// The screen reader title and description of the native accessibility settings, when the widget has them.
		/// </summary>
		public PluginWidgetBuilder WithNativeAccessibilitySettings(AccessibilitySettings settings)
		{
			if (settings == null)
				return this;
			return WithDynamicTextProperty("screenReaderTitle", settings.ScreenReaderTitle)
				.WithDynamicTextProperty("screenReaderDescription", settings.ScreenReaderDescription);
		}

		public PluginWidget Build()
		{
			return widget;
		}

		/// <summary>
		/// The widget a page or snippet with local variables starts with, so the variables exist before any widget
		/// reads them: a "RegisterLocalVariables" widget whose "variables" are the variables (LocalVariablesValue);
		/// readOnly: the widgets may not change them.
		/// </summary>
		public static PluginWidget WithRegisterLocalVariables(IWidgetContainer container, IEnumerable<LocalVariable> variables, bool readOnly, IExportContext context)
		{
			return new PluginWidgetBuilder(container, "RegisterLocalVariables")
				.WithProperty("variables", p => new LocalVariablesValue(p, variables, readOnly), true)
				.Build();
		}
	}
}
