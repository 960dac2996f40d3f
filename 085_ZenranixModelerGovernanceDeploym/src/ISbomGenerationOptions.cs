/*
 * Settings read by the SBOM deployment worker and package source: whether to generate on build,
 * and an optional override path.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Deployment;

public interface ISbomGenerationOptions
{
    public bool GenerateSbomOnBuild { get; set; }
    public Option<string> ForceOutputPath { get; set; }
}
