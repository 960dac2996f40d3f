using CycloneDX.Models;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Api.Scanning;

/// <summary>
/// Adds the components it finds in an app to the bill of materials.
/// </summary>
[RegisterAll]
public interface IAppScanner
{
    string Name { get; }

    void Execute(Bom bom, IProject project);
}
