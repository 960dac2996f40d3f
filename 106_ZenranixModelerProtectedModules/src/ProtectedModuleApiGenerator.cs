/*
 * Builds the API view of a module: a new module with the same container and name, typed as
 * Protected. Each injected model element generator then fills it from the implementation module,
 * one after another in the order they were supplied. All generators write into the same API module
 * instance, so later ones see what earlier ones added.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules
{
    [ServiceAttribute]
    internal class ProtectedModuleApiGenerator
        : IProtectedModuleApiGenerator
    {
        private readonly IReadOnlyList<IModelElementApiGenerator> modelElementApiGenerators;

        public ProtectedModuleApiGenerator(IEnumerable<IModelElementApiGenerator> modelElementApiGenerators)
        {
            this.modelElementApiGenerators = modelElementApiGenerators.ToList();
        }

        public Module GenerateApi(Module implementationModule)
        {
            Module apiModule = new Module(implementationModule.Container, implementationModule.Name) { Type = ModuleType.Protected };
            foreach (IModelElementApiGenerator apiGenerator in modelElementApiGenerators)
            {
                apiGenerator.Generate(implementationModule, apiModule);
            }
            return apiModule;
        }
    }
}
