/*
 * Contract for starting a given modeler with an argument string.
 */
namespace Zenranix.VersionSelector
{
    internal interface IModelerLauncher
    {
        void Launch(IModelerInfo modelerInfo, string arguments);
    }
}
