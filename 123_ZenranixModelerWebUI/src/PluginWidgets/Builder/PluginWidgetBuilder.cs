// Builds a plugin widget for the export, written from its callers (PluginWidgetUtil's placeholder for a widget the
// React client lacks): the widget of a client-side type name, its name, its property values and the conditional
// visibility of the widget it stands for.
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using Zenranix.Modeler.WebUI.PluginWidgets.TypeRegistry;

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

		public PluginWidget Build()
		{
			return widget;
		}
	}
}
