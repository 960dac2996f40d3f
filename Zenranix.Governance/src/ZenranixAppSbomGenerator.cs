/*
 * Produces a fresh CycloneDX bill of materials on every call and writes it to disk.
 * GenerateAndExport asks Generate for the Bom, makes sure the output folder exists, then
 * serializes the Bom to JSON at outputPath, all inside Result.CatchExceptions. Generate creates
 * one Bom and hands that same object to every scanner, which mutate it in place. The injected
 * scanner sequences are enumerated on each call, in the order they are supplied.
 */
using System.Collections.Generic;
using System.IO;
using CycloneDX.Json;
using CycloneDX.Models;
using Zenranix.Governance.Api;
using Zenranix.Governance.Api.Scanning;
using Zenranix.Governance.CycloneDX;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Governance;

/// <summary>
/// Builds an app's bill of materials: the app is the metadata component, every app scanner adds its
/// components, then every dependency scanner links them; the result is written as CycloneDX JSON.
/// </summary>
[Service]
public class ZenranixAppSbomGenerator : IZenranixAppSbomGenerator
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

    private readonly IEnumerable<IAppScanner> appScanners;
    private readonly IEnumerable<IDependencyScanner> dependencyScanners;

    public ZenranixAppSbomGenerator(IEnumerable<IAppScanner> appScanners, IEnumerable<IDependencyScanner> dependencyScanners)
    {
        this.appScanners = appScanners;
        this.dependencyScanners = dependencyScanners;
    }

    public Result GenerateAndExport(IProject project, string outputPath)
    {
        return Result.CatchExceptions(() =>
        {
            var bom = Generate(project);
            // GetFullPath first resolves a relative outputPath against the current directory, so a
            // bare name such as "bom.json" still yields a folder; GetDirectoryName gives null for
            // a root path, which the check skips.
            var directory = Path.GetDirectoryName(Path.GetFullPath(outputPath));
            if (!string.IsNullOrEmpty(directory))
            {
                // CreateDirectory also creates missing parent folders and does nothing when the
                // folder already exists.
                Directory.CreateDirectory(directory);
            }
            // WriteAllText replaces any existing file at outputPath.
            File.WriteAllText(outputPath, Serializer.Serialize(bom));
        });
    }

    private Bom Generate(IProject project)
    {
        // A new random serial number and the current UTC time are set on each call, so two exports
        // of the same project differ in both; Components and Dependencies start empty and only the
        // scanners fill them.
        var bom = new Bom
        {
            SerialNumber = "urn:uuid:" + Guid.NewGuid(),
            Version = 1,
            Metadata = new Metadata
            {
                Timestamp = DateTime.UtcNow,
                Component = new Component
                {
                    Type = Component.Classification.Application,
                    BomRef = SbomUtils.CreateBomRef(),
                    Name = project.Name,
                },
            },
            Components = new List<Component>(),
            Dependencies = new List<Dependency>(),
        };

        foreach (var scanner in appScanners)
        {
            logger.Debug($"Running SBOM scanner '{scanner.Name}'");
            scanner.Execute(bom, project);
        }

        // This loop must come after the app scanners, or the dependency scanners would find no
        // components to link and the Dependencies list would stay empty or incomplete.
        foreach (var scanner in dependencyScanners)
        {
            logger.Debug($"Running SBOM dependency scanner '{scanner.Name}'");
            scanner.Execute(bom, project);
        }

        return bom;
    }
}
