using CycloneDX.Models;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Api.Scanning;

/// <summary>
/// Adds the components it finds in a project file of an older version to the bill of materials.
/// </summary>
[RegisterAll]
public interface IMprProjectScanner
{
    string Name { get; }

    void Execute(Bom bom, IMprProject project);
}
