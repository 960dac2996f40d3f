/*
 * Adds to a project's system module, given the project and module.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Modules;

[RegisterAll]
interface IRuntimeSystemModuleExtender
{
    void Extend(IProject project, IModule systemModule);
}
