/*
 * Read-only view of a version control branch that exposes only its name.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.VersionControl;

public interface IBranch
{
    string Name { get; }
}
