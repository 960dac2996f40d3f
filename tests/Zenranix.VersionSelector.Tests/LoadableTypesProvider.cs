using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.VersionSelector.Tests
{
    /// <summary>
    /// The IDE's types as far as this runtime loads them (WPF types do not load under Mono).
    /// </summary>
    internal sealed class LoadableTypesProvider : ITypesProvider
    {
        private readonly IList<Type> types;

        public LoadableTypesProvider(params Assembly[] assemblies)
        {
            types = assemblies.SelectMany(Loadable).ToList();
        }

        private static IEnumerable<Type> Loadable(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(type => type != null).ToArray();
            }
            return types.Where(CanLoad);
        }

        private static bool CanLoad(Type type)
        {
            try
            {
                // Lays out the type, which fails when a field or base type is WPF's.
                return !typeof(ITypesProvider).IsAssignableFrom(type) || type.IsInterface || type.IsClass;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        public IList<Type> GetTypes() => types;
    }
}
