using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Export.Native.Jsx
{
	internal class JsDependencyTracker
	{
		// map from pluginWidgetName to unique alias
		private readonly IDictionary<string, string> pluginWidgetNameToAlias = new Dictionary<string, string>();

		// map from short widget name to set of alias's
		private readonly IDictionary<string, ISet<string>> widgetNameAliases = new Dictionary<string, ISet<string>>();

		private readonly ISet<string> propertyTypes = new HashSet<string>();

		public void AddWidgetDependency(string pluginWidgetName)
		{
			// Repeat calls keep the first alias, so each full widget name is imported once.
			if (pluginWidgetNameToAlias.ContainsKey(pluginWidgetName))
			{
				return;
			}

			var widgetName = pluginWidgetName.Split('.').Last();
			var alias = widgetName;
			// Short names that clash get a numbered alias: the first "a.Button" is "Button", and a
			// later "b.Button" becomes "Button$1".
			if (widgetNameAliases.ContainsKey(widgetName))
			{
				alias = $"{widgetName}${widgetNameAliases[widgetName].Count()}";
			}
			else
			{
				widgetNameAliases.Add(alias, new HashSet<string>());
			}

			pluginWidgetNameToAlias[pluginWidgetName] = alias;
			widgetNameAliases[widgetName].Add(alias);
		}

		public void AddPropertyDependency(string name) => propertyTypes.Add(name);

		/// <summary>
		/// Throws if the widget was never added, so AddWidgetDependency must run first.
		/// </summary>
		public string GetInstantiatedWidgetName(string pluginWidgetName) => "$" + pluginWidgetNameToAlias[pluginWidgetName];

		public IEnumerable<(string, string, string)> GetWidgetDependencies() =>
			pluginWidgetNameToAlias.Select(kv =>
			{
				var parts = kv.Key.Split('.');
				var widgetName = parts.Last();
				// A name without dots maps to a module under "zenranix/"; otherwise every part but
				// the last is joined by dashes, e.g. "x.y.Button" gives module "x-y".
				var moduleName = parts.Length == 1
					? $"zenranix/{widgetName}"
					: parts.SkipLast().Separated("-");
				return (widgetName, kv.Value, moduleName);
			});

		public IEnumerable<string> GetPropertyDependencies() => propertyTypes;
	}
}
