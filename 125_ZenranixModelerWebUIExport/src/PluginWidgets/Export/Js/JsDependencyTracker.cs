/*
 * Collects what generated JavaScript depends on: plugin widgets, style classes and property types.
 * Each plugin widget name gets a unique alias built from its last dot-separated segment.
 * GetInstantiatedWidgetName returns that alias with a "$" prefix, so AddWidgetDependency must run
 * first or the dictionary lookup throws.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.PluginWidgets.Export.Js
{
    internal class JsDependencyTracker
    {
        private readonly IDictionary<string, string> pluginWidgetNameToAlias = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by short widget name. Each set holds the aliases already handed out for that name,
        /// and its size is the next suffix.
        /// </summary>
        private readonly IDictionary<string, ISet<string>> widgetNameAliases = new Dictionary<string, ISet<string>>();
        private readonly ISet<string> styleClasses = new HashSet<string>();
        private readonly ISet<string> propertyTypes = new HashSet<string>();

        public void AddWidgetDependency(string pluginWidgetName)
        {
          // A repeated full name keeps its first alias.
          if (this.pluginWidgetNameToAlias.ContainsKey(pluginWidgetName))
            return;
          var widgetName = pluginWidgetName.Split('.').Last();
          var alias = widgetName;
          // Example: "a.Button" gets "Button" and the set size becomes 1; then "b.Button" gets
          // "Button$1", and the next one gets "Button$2".
          if (widgetNameAliases.ContainsKey(widgetName))
            alias = $"{widgetName}${widgetNameAliases[widgetName].Count()}";
          else
            widgetNameAliases.Add(alias, new HashSet<string>());
          pluginWidgetNameToAlias[pluginWidgetName] = alias;
          widgetNameAliases[widgetName].Add(alias);
        }

        public void AddPropertyDependency(string name)
        {
            this.propertyTypes.Add(name);
        }

        public void AddStyleClassDependency(string styleClass)
        {
            this.styleClasses.Add(styleClass);
        }

        public string GetInstantiatedWidgetName(string pluginWidgetName)
        {
          return "$" + pluginWidgetNameToAlias[pluginWidgetName];
        }

        public IEnumerable<(string, string, string)> GetWidgetDependencies()
        {
          return pluginWidgetNameToAlias.Select(kv =>
          {
            // For "a.b.Card" this yields ("Card", its alias, "a-b"); the module name joins the
            // segments SkipLast returns with hyphens.
            var split = kv.Key.Split('.');
            var instantiatedName = split.Last();
            var moduleName = string.Join("-", split.SkipLast());
            return (instantiatedName, kv.Value, moduleName);
          });
        }

        public IEnumerable<string> GetStyleClassDependencies()
        {
          return this.styleClasses;
        }

        public IEnumerable<string> GetPropertyDependencies()
        {
          return this.propertyTypes;
        }
    }
}
