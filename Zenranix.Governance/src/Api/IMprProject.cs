using Zenranix.Modeler.Storage.Mpr;

namespace Zenranix.Governance.Api;

/// <summary>
/// A project file of an older version, read as raw units (not as a model) for scanning.
/// </summary>
public interface IMprProject
{
    MprInfo Project { get; }

    string ProjectDir { get; }
}
