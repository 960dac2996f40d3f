using CycloneDX.Models;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Api.Scanning;

/// <summary>
/// Adds dependencies between components to the bill of materials; runs after every app scanner,
/// since it matches the components they added.
/// </summary>
[RegisterAll]
public interface IDependencyScanner
{
    string Name { get; }

    void Execute(Bom bom, IProject project);
}
