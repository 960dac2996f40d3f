/*
 * Contract that resolves a module's dependencies to a list of strings or a
 * DependencySynchronizationException, plus a Cleanup call.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Jdm;

namespace Zenranix.Modeler.Deployment.Jdm
{
    public interface IModuleJarResolver
    {
        Result<List<string>, DependencySynchronizationException> ResolveDependencies(IModule module);
        void Cleanup();
    }
}
