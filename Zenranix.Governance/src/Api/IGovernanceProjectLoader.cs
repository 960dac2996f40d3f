using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;

namespace Zenranix.Governance.Api;

/// <summary>
/// Loads a project file for scanning: as a model of the running version, or raw when it is older.
/// </summary>
public interface IGovernanceProjectLoader
{
    IProject Load(string mprFilePath, bool allowProjectConversion);

    MprInfo LoadOlderVersion(string mprFilePath);

    Result CheckVersion(Metadata metadata, bool allowProjectConversion);

    Metadata RetrieveMetadata(string mprFilePath);
}
