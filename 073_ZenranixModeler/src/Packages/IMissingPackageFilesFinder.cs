/*
 * Reports whether a module has missing package files.
 */
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    public interface IMissingPackageFilesFinder
    {
        bool CheckForMissingFiles(IModule module);
    }
}
