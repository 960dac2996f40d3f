/*
 * Exposes version and build strings and a compatibility check that has an out mismatch message.
 */
namespace Zenranix.Modeler.Extension;

public interface IVersionProvider
{
    string ZenranixVersion { get; }

    string BuildTag { get; }
    
    bool IsProjectVersionCompatible(string projectVersion, out string mismatchMessage);
}
