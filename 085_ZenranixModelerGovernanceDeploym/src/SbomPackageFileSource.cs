/*
 * Adds the SBOM to the deployment package under its default name, only when generation on build is
 * enabled and no forced output path is set.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment.Mda;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Deployment;

[Service]
public class SbomPackageFileSource : IPackageFileSource
{
    private readonly ISbomGenerationOptions sbomGenerationOptions;

    private const string SBOM_FILE_NAME = "sbom.json";

    public static string SbomFileName => SBOM_FILE_NAME;

    public SbomPackageFileSource(ISbomGenerationOptions sbomGenerationOptions)
    {
        this.sbomGenerationOptions = sbomGenerationOptions;
    }
        
    public IEnumerable<PackageEntry> GetPackageEntries(IProject project)
    {
        var options = sbomGenerationOptions;
        // With a forced path the worker writes outside the deployment directory, so no entry is
        // added; null options also yield an empty sequence.
        if(options != null
               && options.GenerateSbomOnBuild
               && !options.ForceOutputPath.HasValue)
        {
            yield return new PackageEntry(SBOM_FILE_NAME, false, SBOM_FILE_NAME);
        }
    }
}
