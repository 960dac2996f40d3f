// A widget package (.mpk) of the app's widgets folder: the widget types it holds, written from its callers.
using System.Collections.Generic;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;

namespace Zenranix.Modeler.WebUI.WidgetPackages
{
    /// <summary>
    /// A package of pluggable or custom widgets: the file it was read from, its package metadata
    /// (name, version), the widget types it declares and the translations shared by its widgets.
    /// </summary>
    public class WidgetPackage : Package
    {
        public WidgetPackage(
            string packageFilePath,
            PackageMetadata metadata,
            IReadOnlyList<CustomWidgetType> widgetTypes,
            IReadOnlyDictionary<string, string> translations)
            : base(packageFilePath, metadata)
        {
            WidgetTypes = widgetTypes;
            Translations = translations;
        }

        /// <summary>
        /// The widget types declared by the package, in the order of its package.xml.
        /// </summary>
        public IReadOnlyList<CustomWidgetType> WidgetTypes { get; }

        /// <summary>
        /// Translations of the package's texts, by key; a widget type's own translations take
        /// precedence over these.
        /// </summary>
        public IReadOnlyDictionary<string, string> Translations { get; }

        /// <summary>
        /// The npm packages the package's widgets depend on, as the package declares them; empty
        /// when it declares none.
        /// </summary>
        public IReadOnlyList<WidgetDependency> Dependencies { get; set; } = new WidgetDependency[0];
    }
}
