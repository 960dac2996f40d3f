/*
 * Merges a CycloneDX SBOM kept in a project's vendorlib folder into the project's BOM. Execute
 * loads that file and strips unsupported hash algorithms. It warns about subdirectories, extra or
 * missing artifacts and checksum mismatches, then gives every vendorlib component a fresh bom-ref
 * and rewrites dependency refs through the same old-to-new map. The components are appended, and
 * each module's included jar dependencies are linked to them under the module's ref. Finally the
 * vendorlib dependency graph is appended without its root entry; validation only logs warnings and
 * never stops the merge.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CycloneDX.Json;
using CycloneDX.Models;
using static CycloneDX.Models.Hash;
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Governance.Purl;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Governance.Java.Scanners;

[Service]
public class VendorLibDependencyScanner : IDependencyScanner
{
    public const string VENDOR_LIB_SBOM_FILE = "vendorlib-sbom.json";
    /// <summary>
    /// Hashes with any other algorithm are removed before validation, so they are neither computed
    /// from the artifact nor copied into the BOM.
    /// </summary>
    private readonly HashSet<HashAlgorithm> bomHashAlgorithms =
        [HashAlgorithm.MD5, HashAlgorithm.SHA_1, HashAlgorithm.SHA_256, HashAlgorithm.SHA_384, HashAlgorithm.SHA_512];
    private readonly IFileSystem fileSystem;

    private readonly ILogger logger;

    public VendorLibDependencyScanner(ILogManager logManager, IFileSystem fileSystem)
    {
        logger = logManager.GetCurrentClassLogger();
        this.fileSystem = fileSystem;
    }

    public string Name => nameof(VendorLibDependencyScanner);

    public void Execute(Bom bom, IProject project)
    {
        var vendorlibBom = LoadVendorLibBom(project.ProjectDir);
        if (vendorlibBom == null)
        {
            // Collects names of modules with at least one configured jar dependency, whether or
            // not it is marked included, for the warning below.
            var modulesWithoutDependencies = project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
                .Where(m => m.ModuleSettings.JarDependencies.Count > 0)
                .Select(m => m.Name)
                .ToArray();
            if (modulesWithoutDependencies.Any())
            {
                logger.Warn($"vendorlib does not contain SBOM file {VENDOR_LIB_SBOM_FILE} or it is empty, while these modules have configured dependencies: {string.Join(", ", modulesWithoutDependencies)}. Configured module dependencies will be missing from the SBOM.");
            }
            return;
        }

        // Hash filtering must precede ValidateBomArtifacts, which computes only the algorithms
        // left on each component.
        FilterHashes(vendorlibBom.Components);
        ValidateSubdirectories(project.ProjectDir);
        ValidateSuperfluousArtifacts(project.ProjectDir, vendorlibBom);
        ValidateBomArtifacts(project.ProjectDir, vendorlibBom);

        // Renaming happens after validation, which matches by name and version only, and before
        // the copy, so the appended components and the module links carry the new refs.
        var vendorlibBomRefRenaming = RenameComponentBomRefs(vendorlibBom);
        RenameDependencyBomRefs(vendorlibBomRefRenaming, vendorlibBom.Dependencies);

        bom.Components.AddRange(vendorlibBom.Components);
        AddModuleDependencies(project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both), vendorlibBom, bom);
        // The root entry refers to the vendorlib metadata component, which is not copied; unless
        // that ref also belongs to a component it is not renamed, so it still equals the ref
        // FilterRootDependency compares against.
        bom.Dependencies.AddRange(FilterRootDependency(vendorlibBom));
    }

    private Dictionary<string, string> RenameComponentBomRefs(Bom vendorlibBom)
    {
        // Maps each original bom-ref to its replacement; if two components share a ref, the later
        // one's new ref wins in the map.
        var vendorlibBomRefRenaming = new Dictionary<string, string>();
        vendorlibBom.Components.ForEach(component =>
        {
            var newBomRef = SbomUtils.CreateBomRef();
            vendorlibBomRefRenaming[component.BomRef] = newBomRef;
            component.BomRef = newBomRef;
        });
        return vendorlibBomRefRenaming;
    }

    /// <summary>
    /// Rewrites each entry's own ref and the refs one nesting level down; refs absent from the map
    /// stay unchanged.
    /// </summary>
    private void RenameDependencyBomRefs(Dictionary<string, string> renaming, List<Dependency> dependencies) => dependencies.ForEach(
        dependency =>
        {
            RenameDependencyBomRef(renaming, dependency);
            dependency.Dependencies.ForEach(subDependency => RenameDependencyBomRef(renaming, subDependency));
        });

    private void RenameDependencyBomRef(Dictionary<string, string> renaming, Dependency dependency)
    {
        var dependencyRef = renaming.TryGetValue(dependency.Ref, out var newRef) ? newRef : dependency.Ref;
        dependency.Ref = dependencyRef;
    }

    private void FilterHashes(List<Component> components)
    {
        foreach (var component in components)
        {
            component.Hashes.RemoveAll(h => !bomHashAlgorithms.Contains(h.Alg));
        }
    }

    /// <summary>
    /// Only warns; the artifact checks below look at the top level of vendorlib alone.
    /// </summary>
    private void ValidateSubdirectories(string baseDir)
    {
        var vendorLibDir = Path.Combine(baseDir, "vendorlib");
        foreach (var subdirectory in fileSystem.GetDirectories(vendorLibDir))
        {
            logger.Warn($"vendorlib contains subdirectory: {Path.GetFileName(subdirectory)}");
        }
    }

    private void ValidateSuperfluousArtifacts(string baseDir, Bom bom)
    {
        var vendorLibDir = Path.Combine(baseDir, "vendorlib");
        var artifacts = fileSystem.GetFilesInDirectory(vendorLibDir, "*", SearchOption.TopDirectoryOnly)
            .Select(Path.GetFileName)
            .Where(fn => fn != VENDOR_LIB_SBOM_FILE);
        // Keys are Name-Version; an artifact matches when its name without the last extension
        // equals one, e.g. guava-32.1.jar against Name guava and Version 32.1.
        var bomComponents = bom.Components.Select(c => $"{c.Name}-{c.Version}").ToHashSet();
        foreach (var artifact in artifacts)
        {
            if (!bomComponents.Contains(Path.GetFileNameWithoutExtension(artifact)))
            {
                logger.Warn($"vendorlib contains superfluous artifact: {artifact}");
            }
        }
    }

    private void ValidateBomArtifacts(string baseDir, Bom bom)
    {
        var vendorLibDir = Path.Combine(baseDir, "vendorlib");
        foreach (var component in bom.Components)
        {
            const SearchOption searchOption = SearchOption.TopDirectoryOnly;
            // The glob can hit several files, e.g. guava-32.1.jar and guava-32.1.pom; only the
            // first returned one is then checked.
            var artifacts = fileSystem.GetFilesInDirectory(vendorLibDir, $"{component.Name}-{component.Version}.*", searchOption);
            if (!artifacts.Any())
            {
                logger.Warn($"vendorlib misses artifact matching {component.Name}-{component.Version}.*");
                continue;
            }

            if (artifacts.Length > 1)
            {
                var artifactNames = artifacts.Select(Path.GetFileName);
                logger.Warn($"vendorlib contains multiple artifacts matching {component.Name}-{component.Version}.*: {string.Join(", ", artifactNames)}");
            }

            var artifactPath = artifacts[0];
            // Only the algorithms the component lists are computed, so a component without hashes
            // is never compared.
            var hashAlgorithms = component.Hashes.Select(h => h.Alg).ToArray();
            List<Hash> fileHashes;
            try
            {
                fileHashes = Checksum.GetFileHashes(hashAlgorithms, artifactPath);
            }
            catch (FileNotFoundException)
            {
                logger.Warn($"vendorlib misses artifact: {Path.GetFileName(artifactPath)}");
                continue;
            }

            foreach (var componentHash in component.Hashes)
            {
                // Finds a computed hash of the same algorithm whose content differs; the string
                // comparison is case-sensitive.
                var fileHash = fileHashes.Find(fh => componentHash.Alg == fh.Alg && componentHash.Content != fh.Content);
                if (fileHash != null)
                {
                    logger.Warn($"vendorlib contains artifact {Path.GetFileName(artifactPath)} with wrong {fileHash.Alg} checksum");
                }
            }
        }
    }

    /// <summary>
    /// Included jar dependencies are matched to vendorlib components by group and artifact id only,
    /// and the first match wins. App store modules use their package URL as the module ref. Every
    /// other module uses the BOM's metadata component ref, so those modules share one dependency
    /// entry.
    /// </summary>
    private void AddModuleDependencies(IEnumerable<IModule> modules, Bom fromBom, Bom toBom)
    {
        foreach (var module in modules)
        {
            if (!module.ModuleSettings.JarDependencies.Any())
            {
                continue;
            }

            var components = new List<Component>();
            foreach (var jd in module.ModuleSettings.JarDependencies)
            {
                if (!jd.IsIncluded)
                {
                    continue;
                }

                var c = fromBom.Components.Find(c => c.Group == jd.GroupId && c.Name == jd.ArtifactId);
                if (c == null)
                {
                    logger.Warn($"missing artifact for module {module.Name}: {jd.Id}");
                    continue;
                }

                components.Add(c);
            }

            var dependencyRefs = components.Select(c => c.BomRef).ToHashSet();
            var moduleRef = module.FromAppStore ? PackageUrl(module).ToString() : toBom.Metadata.Component.BomRef;
            // An existing entry for the ref is reused, so links added by earlier modules or
            // scanners are kept.
            var dependency = toBom.Dependencies.Find(d => d.Ref == moduleRef);
            if (dependency == null)
            {
                dependency = new Dependency { Ref = moduleRef, Dependencies = [] };
                toBom.Dependencies.Add(dependency);
            }

            // New refs come first and existing ones follow, with duplicates dropped by the set;
            // each child is rebuilt holding only its ref.
            dependencyRefs.AddRange(dependency.Dependencies.Select(d => d.Ref));
            dependency.Dependencies = dependencyRefs.Select(dr => new Dependency { Ref = dr }).ToList();
        }
    }

    private IEnumerable<Dependency> FilterRootDependency(Bom bom) =>
        bom.Dependencies.Where(d => d.Ref != bom.Metadata.Component.BomRef);

    /// <summary>
    /// Returns null when the file is missing or its text is empty, which Execute treats as having
    /// no vendorlib SBOM.
    /// </summary>
    private Bom? LoadVendorLibBom(string baseDir)
    {
        var vendorLibBomPath = Path.Combine(baseDir, "vendorlib", VENDOR_LIB_SBOM_FILE);
        if (!fileSystem.FileExists(vendorLibBomPath))
        {
            return null;
        }

        var vendorLibBomJson = fileSystem.ReadAllText(vendorLibBomPath);
        if (string.IsNullOrEmpty(vendorLibBomJson))
        {
            return null;
        }

        return Serializer.Deserialize(vendorLibBomJson);
    }
    
    private PackageUrl PackageUrl(IModule module)
    {
        // An empty app store version becomes null, so the package URL carries no version.
        string? moduleVersion = string.IsNullOrEmpty(module.AppStoreVersion) ? null : module.AppStoreVersion;
        var qualifiers = new Dictionary<string, string>
        {
            { "type", "module" },
            { "appStoreGuid", module.AppStoreGuid },
            { "appStoreVersionGuid", module.AppStoreVersionGuid },
        };
        return new PackageUrl(
            GovernanceConstants.ZenranixPackageUrlType,
            module.Name,
            moduleVersion,
            null,
            qualifiers,
            null);
    }
}
