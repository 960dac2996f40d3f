/*
 * Contract for uninstalling the modeler described by an IModelerInfo.
 */
namespace Zenranix.VersionSelector
{
    internal interface IModelerUninstaller
    {
        void Uninstall(IModelerInfo modelerInfo);
    }
}
