/*
 * Metadata of a protected module: its implementation module as a Result, its path, and a check
 * against a module.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects
{
    using Zenranix.Common;
    using Zenranix.Modeler.Common;

    public interface IProtectedModuleMetadata
    {
        Result<Module> ImplementationModule { get; }
        string ProtectedModulePath { get; }

        void Check(IModule module, IProblems problems);
    }
}
