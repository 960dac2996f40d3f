/*
 * Marked RegisterAll. Extends a project's system module, given both the project and the module.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Modules
{
    [RegisterAll]
    internal interface IRuntimeSystemModuleExtender
    {
        void Extend(IProject project, IModule systemModule);
    }
}
