using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Api;

/// <summary>
/// Builds the software bill of materials (CycloneDX JSON) of an app and writes it to a file.
/// </summary>
public interface IZenranixAppSbomGenerator
{
    Result GenerateAndExport(IProject project, string outputPath);
}
