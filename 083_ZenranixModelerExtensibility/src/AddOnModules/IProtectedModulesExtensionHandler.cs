/*
 * Declares how a project's enabled protected-module extensions are selected from a given set of
 * modules, and lists the triggers that can start an extension load.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProtectedModules;
using System.Collections.Generic;

namespace Zenranix.Modeler.Extensibility.AddOnModules
{
    public interface IProtectedModulesExtensionHandler
    {
        IList<IProtectedModule> GetEnabledProtectedModuleExtensions(IProject project, IEnumerable<IProtectedModule> modules);
    }

    public enum LoadTrigger
    {
        ProjectOpened,
        FileSystemSynchronized,
        ClosingProject,
        Other
    }
}
