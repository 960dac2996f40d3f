/*
 * Declares building modules into a given project; the interface carries RegisterAll.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ModuleProviders
{
    [RegisterAll]
    public interface IModuleProvider
    {
        void BuildModules(IProject project);
    }
}
