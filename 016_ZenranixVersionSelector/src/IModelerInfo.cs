/*
 * Defines the two modeler kinds and the read-only description of one modeler: its kind, executable
 * path, version strings, product name and whether it can be uninstalled.
 */
namespace Zenranix.VersionSelector
{
    public enum ModelerType
    {
        Installed, Custom
    }

    internal interface IModelerInfo
    {
        ModelerType Type { get; }

        string ModelerExePath { get; }

        string ModelerVersion { get; }

        string DisplayVersion { get; }

        string DisplayVersionWithBuildNumber { get; }

        string ProductName { get; }

        bool CanUninstall { get; }
    }
}
