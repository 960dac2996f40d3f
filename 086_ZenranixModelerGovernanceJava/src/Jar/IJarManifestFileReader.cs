/*
 * Reads the manifest of the jar at a path into a Result.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Governance.Java.Jar;

public interface IJarManifestFileReader
{
    Result<Manifest> ReadManifest(string jarPath);
}
