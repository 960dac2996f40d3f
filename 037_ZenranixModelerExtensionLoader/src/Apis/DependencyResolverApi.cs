/*
 * Resolves services for extensions from a MEF composition container, which throws when the
 * requested type has no single matching export.
 */
using System.ComponentModel.Composition.Hosting;

namespace Zenranix.Modeler.Extension.Loader.Apis
{
    internal class DependencyResolverApi : IDependencyResolver
    {
        private readonly CompositionContainer compositionContainer;

        public DependencyResolverApi(CompositionContainer compositionContainer)
        {
            this.compositionContainer = compositionContainer;
        }

        public T Resolve<T>() => compositionContainer.GetExportedValue<T>();
    }
}
