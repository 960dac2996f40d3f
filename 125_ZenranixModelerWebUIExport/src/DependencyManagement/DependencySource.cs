// The native (npm) dependencies one pluggable widget type or JavaScript action declares; written
// from its caller, NativeDependenciesCollector.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.WebUI.DependencyManagement
{
    /// <summary>
    /// An element that declares native dependencies: a JSON object of npm package name to version.
    /// A declaration that is not such an object makes the source broken (HasError) and gives no
    /// dependencies.
    /// </summary>
    public sealed class DependencySource
    {
        /// <summary>
        /// A widget type declares its native dependencies in its package (CustomWidgetType.NativeDependencies).
        /// </summary>
        public DependencySource(CustomWidgetType widgetType)
            : this(widgetType.Name, () => string.IsNullOrWhiteSpace(widgetType.NativeDependencies) ? null : JToken.Parse(widgetType.NativeDependencies))
        {
        }

        /// <summary>
        /// A JavaScript action declares them as the "dependencies" of the package.json beside its
        /// file; an action without one has none.
        /// </summary>
        public DependencySource(JavaScriptAction action)
            : this(action.Name, () => ReadPackageJsonDependencies(action.GetAbsoluteFilePath()))
        {
        }

        private DependencySource(string name, Func<JToken> readDependencies)
        {
            Name = name;
            try
            {
                var dependencies = readDependencies();
                if (dependencies == null)
                {
                    return;
                }

                if (dependencies is JObject dependencyObject &&
                    dependencyObject.Properties().All(p => p.Value.Type == JTokenType.String))
                {
                    NativeDependencies = dependencyObject.Properties().Select(p => (p.Name, (string)p.Value)).ToList();
                }
                else
                {
                    HasError = true;
                }
            }
            catch (JsonReaderException)
            {
                HasError = true;
            }
        }

        /// <summary>
        /// The widget type's or action's name.
        /// </summary>
        public string Name { get; }

        public IReadOnlyList<(string Name, string Version)> NativeDependencies { get; } = new List<(string Name, string Version)>();

        public bool HasNativeDependencies => NativeDependencies.Count > 0;

        /// <summary>
        /// True when the declaration could not be read as name-to-version pairs.
        /// </summary>
        public bool HasError { get; }

        private static JToken ReadPackageJsonDependencies(string actionFilePath)
        {
            var packageJson = Path.Combine(Path.GetDirectoryName(actionFilePath) ?? "", "package.json");
            return File.Exists(packageJson) ? JObject.Parse(File.ReadAllText(packageJson))["dependencies"] : null;
        }
    }
}
