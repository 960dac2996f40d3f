/*
 * Links the BOM's components to each other using the dependency files found in a project's
 * user-lib folder. Scan first collects every non-container component whose bom-ref parses as a
 * package URL. It then walks the repository's dependencies: unresolved ones are only logged, and
 * jar-on-jar and module-on-jar ones are matched against those components. Matches are written into
 * bom.Dependencies as a tree of nested Dependency entries. FindDependency searches that tree depth
 * first, and AddDependency keeps a target nested under its source instead of also leaving it at
 * the top level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CycloneDX.Models;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Governance.Java.Jar;
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Governance.Java.UserLib;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Governance.Java.Scanners
{
    [Service]
    public class UserLibDependenciesScanner : IDependencyScanner, IMprProjectScanner
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Handed to every UserLibRepository that is built here, so that repository can read jar
        /// manifests.
        /// </summary>
        private readonly IJarManifestFileReader manifestFileReader;

        public string Name => "User lib jar dependency scanner";

        public UserLibDependenciesScanner(IJarManifestFileReader manifestFileReader)
        {
            this.manifestFileReader = manifestFileReader;
        }

        public void Execute(Bom bom, IMprProject mprProject)
        {
            // A new repository is built on every call, so its cached jar list is never shared
            // between runs.
            var userLib = new UserLibRepository(manifestFileReader, mprProject.ProjectDir);

            Scan(bom, userLib);
        }

        public void Execute(Bom bom, IProject project)
        {
            var userLib = new UserLibRepository(manifestFileReader, project.ProjectDir);

            Scan(bom, userLib);
        }

        // the dependency references in cdx work as follows: the element containing the dependency
        // is a the source element
        private static readonly PackageUrlParser packageUrlParser = new PackageUrlParser();

        private void Scan(Bom bom, UserLibRepository userLib)
        {
            // GetDependencies is a lazy iterator that fills in ModuleVersion only after its last
            // item is yielded. Materializing the whole sequence here ensures module versions are
            // set before any ModuleDependency is matched.
            var dependencies = userLib.GetDependencies().ToList();
            var components = new List<(PackageUrl, Component)>();

            foreach (var component in bom.EnumerateAllComponents(c => c.Component.Type != Component.Classification.Container)
                         .Select(x => x.Component))
            {
                var bomRef = component.BomRef;
                // A component whose bom-ref is not a valid package URL cannot be compared by name,
                // namespace or version. It is left out of matching rather than stopping the scan.
                var bomRefParses = packageUrlParser.Parse(bomRef);
                if (bomRefParses.Failed)
                {
                    logger.Warn($"Bom reference value '{bomRef}' for component does not comply with the package url specification, " +
                                $"cannot match it for dependencies. Issue: {bomRefParses.ErrorMessage.OriginalValue}");
                    continue;
                }

                components.Add((bomRefParses.Value, component));
            }

            foreach (var dependency in dependencies)
            {
                switch (dependency)
                {
                    case UnresolvedDependency unresolved:
                        logger.Warn(
                            $"Unresolved dependency in the user lib folder" +
                            $" - '{unresolved.Jar.Name}' is dependent on missing '{unresolved.IsDependentOnJar}'");
                        continue;
                    case ResolvedDependency resolved:
                        // Overload resolution picks the matching TryMatchDependency from the
                        // pattern variable's static type.
                        TryMatchDependency(bom, components, resolved);
                        break;
                    case ModuleDependency moduleDependency:
                        TryMatchDependency(bom, components, moduleDependency);
                        break;
                    default:
                        // The only subtypes handled are resolved, module and unresolved
                        // dependencies, so any other UserLibDependency subtype ends the scan with
                        // an exception.
                        throw new Exception("This should not happen, there is an unhandled user lib dependency: " +
                                            dependency.GetType().FullName);
                }
            }
        }

        private static void TryMatchDependency(
            Bom bom,
            IReadOnlyCollection<(PackageUrl reference, Component component)> components,
            ModuleDependency moduleDependency)
        {
            // The module's package URL is built from the fixed string "zenranix", the module name
            // and the version taken from a version file. The version falls back to the Option
            // default when no such file was found, and FindMatchingComponents then ignores the
            // version.
            var moduleNamespaceUrl = new PackageUrl(
                "zenranix",
                moduleDependency.ModuleName,
                moduleDependency.ModuleVersion.ValueOrDefault());

            var matchedModuleComponents = FindMatchingComponents(components, moduleNamespaceUrl).ToList();
            // The target match only decides whether anything is added. The ref that gets written
            // is the jar's own package URL string, not a matched component's bom-ref.
            var targetComponents = FindMatchingComponents(components, moduleDependency.IsDependentOnJar.PackageUrl).ToList();

            if (matchedModuleComponents.Count == 0)
            {
                logger.Warn(
                    $"Could not match module to jar dependency to components in bom for module. Module: {moduleNamespaceUrl}, Jar: {moduleDependency.IsDependentOnJar.Name}");
                return;
            }

            if (targetComponents.Count == 0)
            {
                logger.Warn(
                    $"Could not match module to jar dependency to components in bom for jar. Module: {moduleNamespaceUrl}, Jar: {moduleDependency.IsDependentOnJar.Name}");
                return;
            }

            // Several matching modules are reported but not rejected, and each of them gets the
            // dependency.
            if (matchedModuleComponents.Count > 1)
            {
                logger.Warn(
                    $"Found multiple modules that match the dependency. Module: {moduleNamespaceUrl}, Jar: {moduleDependency.IsDependentOnJar.Name}. " +
                    $"Bom references: {string.Join(", ", matchedModuleComponents.Select(c => c.BomRef))}");
            }

            foreach (var matchedModuleComponent in matchedModuleComponents)
            {
                AddDependency(
                    bom,
                    source: matchedModuleComponent.BomRef,
                    target: moduleDependency.IsDependentOnJar.PackageUrl.ToString());
            }
        }

        private static void TryMatchDependency(
            Bom bom,
            IReadOnlyCollection<(PackageUrl packageUrl, Component bomRef)> components,
            ResolvedDependency resolvedDependency)
        {
            // Any number of source components may match. All of them receive the edge, and unlike
            // the module case this gives no warning.
            var matchedComponents = FindMatchingComponents(components, resolvedDependency.Jar.PackageUrl).ToList();
            var targetComponents = FindMatchingComponents(components, resolvedDependency.IsDependentOnJar.PackageUrl).ToList();

            if (matchedComponents.Count == 0)
            {
                logger.Warn(
                    $"Could not match source jar dependency to components in bom. Source Jar: {resolvedDependency.Jar.Name}, target Jar: {resolvedDependency.IsDependentOnJar.Name}");
                return;
            }

            if (targetComponents.Count == 0)
            {
                logger.Warn(
                    $"Could not match target jar dependency to components in bom. Source Jar: {resolvedDependency.Jar.Name}, target Jar: {resolvedDependency.IsDependentOnJar.Name}");
                return;
            }

            foreach (var matchedComponent in matchedComponents)
            {
                AddDependency(
                    bom,
                    source: matchedComponent.BomRef,
                    target: resolvedDependency.IsDependentOnJar.PackageUrl.ToString());
            }
        }

        /// <summary>
        /// If the source already exists anywhere in the tree, the target is appended to its
        /// children. Otherwise a new top-level source entry is created. A target that is already
        /// present is reused rather than duplicated. If that target sat at the top level, it is
        /// taken out of the top level once nested. A target found deeper in the tree stays where it
        /// is, so one Dependency object can appear under several parents.
        /// </summary>
        private static void AddDependency(Bom bom, string source, string target)
        {
            var existingTarget = FindDependency(bom.Dependencies, target);
            var existingSource = FindDependency(bom.Dependencies, source);

            var targetElement = existingTarget.HasValue ? existingTarget.Value : CreateDependency(target);

            if (existingSource.HasValue)
            {
                // This assumes an existing entry's Dependencies list is not null. Entries built by
                // CreateDependency always have one.
                existingSource.Value.Dependencies.Add(targetElement);

                // the target element, if it existed in the top level list, is removed from it
                // since it is now nested under the source element
                if (existingTarget.HasValue && bom.Dependencies.Contains(targetElement))
                {
                    bom.Dependencies.Remove(targetElement);
                }

                return;
            }

            var sourceDependency = CreateDependency(source);
            // The new source goes in before the target is removed, so the top-level list still
            // holds the source when the removal check runs.
            bom.Dependencies.Add(sourceDependency);
            sourceDependency.Dependencies.Add(targetElement);

            if (existingTarget.HasValue && bom.Dependencies.Contains(targetElement))
            {
                bom.Dependencies.Remove(targetElement);
            }
        }

        private static Dependency CreateDependency(string target)
        {
            var dependency = new Dependency
            {
                Ref = target,
                Dependencies = new List<Dependency>()
            };
            return dependency;
        }

        /// <summary>
        /// The search is depth first and looks at the current level before recursing into each
        /// child, so the shallowest hit on a level wins over nested ones. Equality on Ref is exact
        /// and ordinal. It returns None when the ref appears nowhere, including when the list is
        /// empty.
        /// </summary>
        private static Option<Dependency> FindDependency(ICollection<Dependency> dependencies, string target)
        {
            var hit = dependencies.FirstOrDefault(d => d.Ref == target);
            if (hit != null)
            {
                return hit;
            }

            foreach (var dependency in dependencies)
            {
                var dependencyHit = FindDependency(dependency.Dependencies, target);
                if (dependencyHit.HasValue)
                {
                    return dependencyHit;
                }
            }

            return Option.None;
        }

        /// <summary>
        /// Names are compared case-insensitively. The namespace must be absent on both sides or
        /// present and equal on both sides. Versions are compared ordinally only when both are
        /// present. Example: a reference named "Foo" with no version matches a lookup URL named
        /// "foo" at version 1.2 with the same namespace. A reference with a namespace never matches
        /// a lookup URL without one.
        /// </summary>
        private static IEnumerable<Component> FindMatchingComponents(
            IEnumerable<(PackageUrl reference, Component component)> components,
            PackageUrl packageUrl) =>
            from tuple in components
            let reference = tuple.reference
            where string.Equals(packageUrl.Name, reference.Name, StringComparison.InvariantCultureIgnoreCase)
                  // if either has a namespace, both must have the same namespace
                  && (!packageUrl.Namespace.HasValue || (reference.Namespace.HasValue &&
                                                         reference.Namespace.Value == packageUrl.Namespace.Value))
                  && (!reference.Namespace.HasValue || (packageUrl.Namespace.HasValue &&
                                                        packageUrl.Namespace.Value == reference.Namespace.Value))
                  && (!packageUrl.Version.HasValue || !reference.Version.HasValue ||
                      string.Equals(packageUrl.Version.Value,
                          reference.Version.Value, StringComparison.Ordinal))
            select tuple.component;
    }
}
