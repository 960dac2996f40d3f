/*
 * Declares finding a module's dependencies, returned as strings wrapped in a Result.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Dependencies
{
    public interface IReusableComponentDependencyFinder
    {
        Result<IEnumerable<string>> GetDependencies(IModule module);
    }
}
