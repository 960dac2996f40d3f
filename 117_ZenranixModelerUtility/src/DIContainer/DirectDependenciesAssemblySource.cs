/*
 * Supplies the entry assembly, then the Zenranix assemblies reachable from it by walking assembly
 * references, then optional extra assemblies. A set of already-seen assembly names keeps each
 * reachable assembly from being loaded or yielded twice, even when several assemblies reference
 * it. GetEntryAssembly is virtual, so a subclass can choose the root.
 */
using System.Reflection;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public class DirectDependenciesAssemblySource : IAssemblySource
    {
        /// <summary>
        /// Two names are equal when ReferenceMatchesDefinition holds; hashing uses the full name.
        /// </summary>
        private static readonly IEqualityComparer<AssemblyName> assemblyNameEqualityComparer = new GenericEqualityComparer<AssemblyName>(
            AssemblyName.ReferenceMatchesDefinition,
            name => name.FullName.GetHashCode());

        private readonly IEnumerable<Assembly>? extraAssemblies;

        public DirectDependenciesAssemblySource(IEnumerable<Assembly>? extraAssemblies)
        {
            this.extraAssemblies = extraAssemblies;
        }

        /// <summary>
        /// Order is the entry assembly, then its Zenranix references depth-first, then any extra
        /// assemblies not already yielded. The sequence is lazy, so a missing entry assembly throws
        /// only once enumeration starts.
        /// </summary>
        public IEnumerable<Assembly> GetAssemblies()
        {
            var entryAssembly = GetEntryAssembly() ?? throw new InvalidOperationException("Entry assembly is not defined");
            yield return entryAssembly;

            // Materialized so that the Except below compares against the assemblies already
            // loaded, instead of walking and loading them again.
            var relevantDependencies = CollectRelevantDependencies(entryAssembly).ToList();
            foreach (var assembly in relevantDependencies)
            {
                yield return assembly;
            }

            if (extraAssemblies is not null)
            {
                // Except uses default Assembly equality and also drops repeats within
                // extraAssemblies.
                foreach (var assembly in extraAssemblies.Except(relevantDependencies))
                {
                    yield return assembly;
                }
            }
        }

        protected virtual Assembly? GetEntryAssembly()
        {
            return Assembly.GetEntryAssembly();
        }

        private static IEnumerable<Assembly> CollectRelevantDependencies(Assembly rootAssembly)
        {
            // Seeding with the root's name stops a reference that leads back to the entry assembly
            // from loading it again.
            var loadedNames = new HashSet<AssemblyName>(assemblyNameEqualityComparer) { rootAssembly.GetName() };

            foreach (var assembly in CollectDependencies(rootAssembly, loadedNames))
            {
                yield return assembly;
            }
        }

        private static IEnumerable<Assembly> CollectDependencies(Assembly assembly, ISet<AssemblyName> loadedNames)
        {
            // Only references whose full name starts with "Zenranix." are followed. Anything else
            // is never loaded by this walk.
            var relevantAssemblyNames = assembly.GetReferencedAssemblies().Where(name => name.FullName.StartsWith("Zenranix."));
            foreach (var name in relevantAssemblyNames)
            {
                if (loadedNames.Contains(name))
                {
                    continue;
                }

                var loadedAssembly = Assembly.Load(name);
                // Recorded before recursing, so reference cycles end.
                loadedNames.Add(name);
                yield return loadedAssembly;

                // Depth-first. Example: the entry references A and B, and A references B. The walk
                // yields A, then B (through A), and then skips B at the top level.
                foreach (var referencedAssembly in CollectDependencies(loadedAssembly, loadedNames))
                {
                    yield return referencedAssembly;
                }
            }
        }
    }
}
