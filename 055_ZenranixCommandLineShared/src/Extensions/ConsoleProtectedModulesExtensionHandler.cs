/*
 * Filters protected modules down to the ones enabled as extensions, which here yields none.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Extensibility.AddOnModules;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Utility;

namespace Zenranix.CommandLine.Shared.Extensions;

[Service]
internal class ConsoleProtectedModulesExtensionHandler : IProtectedModulesExtensionHandler
    {
        public IList<IProtectedModule> GetEnabledProtectedModuleExtensions(IProject project, IEnumerable<IProtectedModule> modules)
        {
            // Each call returns a new empty list, and the supplied modules are never enumerated.
            return new List<IProtectedModule>();
        }
    }
