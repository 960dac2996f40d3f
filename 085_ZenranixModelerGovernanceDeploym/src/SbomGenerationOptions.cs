/*
 * Plain settable holder for the SBOM options, registered as a service; generation stays off until
 * GenerateSbomOnBuild is set.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Deployment;

[Service]
public class SbomGenerationOptions : ISbomGenerationOptions
{
    public bool GenerateSbomOnBuild { get; set; }
    public Option<string> ForceOutputPath { get; set; }
}
