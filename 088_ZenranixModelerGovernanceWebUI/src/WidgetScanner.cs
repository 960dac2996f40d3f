/*
 * Adds each widget package the project uses to the bill of materials as a component, with the
 * package's dependencies nested under it. Execute refreshes the package manager for the project
 * before listing the used packages. Widget components get a package URL of the governance type
 * with a widget type qualifier, while their nested dependencies get npm package URLs.
 */
using System;
using CycloneDX.Models;
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Projects;
using Zenranix.Modeler.WebUI.WidgetPackages;

using CycloneDxComponent = CycloneDX.Models.Component;

namespace Zenranix.Modeler.Governance.WebUI
{
    [Service(typeof(IAppScanner))]
    public partial class WidgetScanner : IAppScanner
    {
        private readonly IWidgetPackageManager packageManager;
        public string Name => "Zenranix App Widget Scanner";

        public WidgetScanner(IWidgetPackageManager packageManager)
        {
            this.packageManager = packageManager;
        }

        public void Execute(Bom bom, IProject project)
        {
            // The refresh comes first so that the packages listed next follow it.
            this.packageManager.RefreshPackages(project);

            var widgetPackages = ProjectUtil.GetUsedWidgetPackages(project);

            foreach (var package in widgetPackages)
            {
                AddWidgetComponent(bom, package);
            }
        }

        /// <summary>
        /// The widget package becomes a component of the app, with its npm dependencies nested
        /// under it and one dependency entry from the package to each of them.
        /// </summary>
        private static void AddWidgetComponent(Bom bom, WidgetPackage package)
        {
            var metadata = package.Metadata;
            var packageUrl = new PackageUrl(GovernanceConstants.ZenranixPackageUrlType, metadata.Name, metadata.Version,
                qualifiers: new Dictionary<string, string> { { "type", "widget" } });
            // This uses the short CreateComponent form with only name, version and package URL,
            // unlike the nested dependency components.
            var component = SbomUtils.CreateComponent(metadata.Name, metadata.Version, packageUrl.ToString());
            component.Components = package.Dependencies.Select(CreateWidgetDependencyComponent).ToList();

            bom.Components.Add(component);
            // Child entries carry only a Ref and leave their own Dependencies unset. No separate
            // top-level entries are added for the widget's dependencies.
            bom.Dependencies.Add(new Dependency
            {
                Ref = component.BomRef,
                Dependencies = component.Components.Select(c => new Dependency { Ref = c.BomRef }).ToList()
            });
        }

        /// <summary>
        /// Each widget dependency becomes an npm library component whose other text fields are
        /// empty strings. Its package URL is built from the same name and version, so name x at
        /// version 1.0 gives an npm URL for x at 1.0.
        /// </summary>
        private static CycloneDxComponent CreateWidgetDependencyComponent(WidgetDependency dependency)
        {
            return SbomUtils.CreateComponent(
                dependency.Name,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                dependency.Version,
                CycloneDxComponent.Classification.Library,
                null,
                new PackageUrl("npm", dependency.Name, dependency.Version, null, null, null).ToString()
            );
        }
    }
}
