/*
 * Adds npm packages that sit beside a project's JavaScript actions to the bill of materials.
 * Execute handles app store modules first, then all other modules. Each finds a module's
 * JavaScript action folder and walks it for package.json files, building nested components and
 * dependency entries. App store packages nest under the module's existing BOM component, which is
 * matched by name, so that component must already be present. Packages from the other modules are
 * pooled and attached to the BOM's metadata component and its top-level component list.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CycloneDX.Models;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;

using CycloneDxComponent = CycloneDX.Models.Component;

namespace Zenranix.Modeler.Governance.WebUI
{
    [Service(typeof(IAppScanner))]
    public class JavaScriptActionsScanner : IAppScanner
    {
        private readonly IFileSystem fileSystem;
        private readonly ILogger logger;
        public string Name => "Zenranix App JavaScript Actions Scanner";

        public JavaScriptActionsScanner(IFileSystem fileSystem, ILogManager logManager)
        {
            this.fileSystem = fileSystem;
            logger = logManager.GetCurrentClassLogger();
        }

        public void Execute(Bom bom, IProject project)
        {
            ScanAppStoreModules(bom, project);
            ScanNonAppStoreModules(bom, project);
        }

        private void ScanAppStoreModules(Bom bom, IProject project)
        {
            var appStoreModules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.FromAppStore);
            foreach (var appStoreModule in appStoreModules)
            {
                // This is null when the module has no JavaScript actions, and such a module
                // contributes nothing.
                var jsPath = GetJavaScriptActionsPath(appStoreModule);

                if (jsPath == null)
                {
                    continue;
                }

                // Find returns the first component with the same name. A module with no matching
                // component, or a match without a BomRef, is skipped before any folder is scanned.
                var moduleComponent = bom.Components.Find(component => component.Name == appStoreModule.Name);

                if (moduleComponent?.BomRef is not { } appStorePackageReference)
                {
                    continue;
                }

                var (components, dependencies) = ScanForModulesRecursively(jsPath);
                var npmPackageDependency = CreateDependency(moduleComponent);
                npmPackageDependency.Dependencies.AddRange(CreateDependencies(components));

                // The module's entry points only at the top-level packages. The nested entries
                // returned by the scan are added flat beside it, and the packages become children
                // of the module component.
                bom.Dependencies.Add(npmPackageDependency);
                bom.Dependencies.AddRange(dependencies);
                moduleComponent.Components.AddRange(components);
            }
        }

        private void ScanNonAppStoreModules(Bom bom, IProject project)
        {
            var nonAppStoreModules = project.GetModules(ModuleTypeFilter.Source, AppStoreModuleFilter.NotFromAppStore);

            // Without a metadata component that carries a BomRef, nothing is added at all, even
            // for modules that have JavaScript actions.
            if (bom.Metadata.Component is not { BomRef: { } mainPackageReference})
            {
                return;
            }

            // Packages from all modules are pooled, so one dependency entry on the metadata
            // component covers them.
            var components = new List<CycloneDxComponent>();
            var dependencies = new List<Dependency>();

            foreach (var nonAppStoreModule in nonAppStoreModules)
            {
                var jsPath = GetJavaScriptActionsPath(nonAppStoreModule);

                if (jsPath == null)
                {
                    continue;
                }

                var (nodeComponents, nodeDependencies) = ScanForModulesRecursively(jsPath);

                components.AddRange(nodeComponents);
                dependencies.AddRange(nodeDependencies);
            }

            // The entry is created even when no module had JavaScript actions, which leaves the
            // metadata component with an empty dependency list.
            var npmPackageDependency = CreateDependency(bom.Metadata.Component);
            // As on the app store path, the root entry lists only the top-level npm packages;
            // deeper edges come from the entries the recursive scan returns.
            npmPackageDependency.Dependencies.AddRange(CreateDependencies(components));

            bom.Dependencies.Add(npmPackageDependency);
            bom.Dependencies.AddRange(dependencies);
            // Unlike the app store path, these packages go into the BOM's top-level component
            // list.
            bom.Components.AddRange(components);
        }

        /// <summary>
        /// Walks every folder below the path. A folder with a valid package.json becomes a
        /// component whose node_modules packages nest under it. Sibling folders are scanned too,
        /// but not that node_modules again, so each package found there is reached once.
        /// </summary>
        private (List<CycloneDxComponent>, List<Dependency>) ScanForModulesRecursively(string path)
        {
            var components = new List<CycloneDxComponent>();
            var dependencies = new List<Dependency>();
            var nodeModulesScanned = false;

            var packageJsonPath = Path.Combine(path, "package.json");
            if (fileSystem.FileExists(packageJsonPath))
            {
                var packageJson = ReadPackageJson(packageJsonPath);
                // ReadPackageJson already drops a missing name, but a missing version is caught
                // here. Without both, the folder is not a component, yet its subfolders are still
                // walked below.
                if (packageJson?.Name != null && packageJson.Version != null)
                {
                    var packageComponent = CreateModuleComponent(packageJson);
                    var npmPackageDependency = CreateDependency(packageComponent);

                    var nodeModulesFolder = Path.Combine(path, "node_modules");
                    if (fileSystem.DirectoryExists(nodeModulesFolder))
                    {
                        nodeModulesScanned = true;
                        // Example: a@1 with node_modules/b, and b with node_modules/c. Scanning b
                        // yields component b holding c, with entries c then b. Back here, a holds
                        // b, a's entry points at b, and the entries come out as c, b, a.
                        var (dependencyComponents, dependencyDependencies) = ScanForModulesRecursively(nodeModulesFolder);
                        dependencies.AddRange(dependencyDependencies);
                        packageComponent.Components = dependencyComponents;
                        // The entry points only at the direct children, and deeper edges arrive in
                        // dependencyDependencies.
                        npmPackageDependency.Dependencies = CreateDependencies(packageComponent.Components);
                    }

                    components.Add(packageComponent);
                    dependencies.Add(npmPackageDependency);
                }
            }

            // This recurses into every subdirectory, with no depth limit, but not again into the
            // node_modules scanned under its package above.
            foreach (var directory in fileSystem.EnumerateDirectoriesInDirectory(path, "*", SearchOption.TopDirectoryOnly))
            {
                // A node_modules is skipped only when it was scanned above. Under a folder without
                // a valid package.json it is walked here, and its packages come back as siblings
                // rather than children.
                if (nodeModulesScanned && Path.GetFileName(directory) == "node_modules")
                {
                    continue;
                }

                var (nodeModuleFolderComponents, nodeModuleFolderDependencies) = ScanForModulesRecursively(directory);
                components.AddRange(nodeModuleFolderComponents);
                dependencies.AddRange(nodeModuleFolderDependencies);
            }

            return (components, dependencies);
        }

        /// <summary>
        /// The scan starts at the directory of the first JavaScript action listed. Other actions'
        /// folders are covered only where they lie beneath it.
        /// </summary>
        private static string? GetJavaScriptActionsPath(IFolder module)
        {
            // The result is materialized so that Any and First do not enumerate the documents
            // twice.
            var javascriptActions = FolderUtil.GetDocuments<JavaScriptAction>(module).ToList();

            if (!javascriptActions.Any())
            {
                return null;
            }

            var jsPath = Path.GetDirectoryName(javascriptActions.First().GetAbsoluteFilePath());
            return jsPath;
        }

        /// <summary>
        /// This returns null for a package.json without a name, or for JSON the reader rejects;
        /// only the latter logs a warning. Reading happens outside the try, and only
        /// JsonReaderException is caught, so other exceptions reach the caller.
        /// </summary>
        private NodeModulePackage? ReadPackageJson(string path)
        {
            var content = fileSystem.ReadAllText(path);

            try
            {
                var packageJson = JsonConvert.DeserializeObject<NodeModulePackage>(content);
                if (packageJson?.Name == null)
                {
                    return null;
                }

                return packageJson;
            }
            catch (JsonReaderException)
            {
                logger.Warn("Skipped JavaScript Action dependency due to invalid package.json at: " + path);
            }

            return null;
        }

        private static CycloneDxComponent CreateModuleComponent(NodeModulePackage module)
        {
            // The empty-string fallback is only reached by a caller that does not check for a name
            // first; the recursive scan does check.
            var packageUrl = new PackageUrl("npm", module.Name ?? "", module.Version, null, null, null);
            var component = SbomUtils.CreateComponent(
                module.Name ?? "",
                module.Author,
                string.Empty,
                string.Empty,
                module.Description,
                module.Version,
                CycloneDxComponent.Classification.Library,
                null,
                packageUrl.ToString()
            );

            // The raw license text becomes the name of a single license entry.
            if (module.License != null)
            {
                component.Licenses = CreateLicenseChoiceList(module.License);
            }

            return component;
        }

        private static Dependency CreateDependency(CycloneDxComponent component)
        {
            // The list starts empty rather than null, so callers can AddRange into it directly.
            return new Dependency
            {
                Ref = component.BomRef,
                Dependencies = new List<Dependency>()
            };
        }

        private static List<Dependency> CreateDependencies(IEnumerable<CycloneDxComponent> components)
        {
            return components.Select(CreateDependency).ToList();
        }

        private static List<LicenseChoice> CreateLicenseChoiceList(string dependencyLicense)
        {
            var license = new License { Name = dependencyLicense };
            var licenseChoice = new LicenseChoice
            {
                License = license
            };

            return new List<LicenseChoice> { licenseChoice };
        }
    }
}
