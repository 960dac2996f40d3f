/*
 * Collects all types from the assemblies an IAssemblySource supplies, plus interfaces those
 * assemblies list through ImportServiceInterfacesAttribute. The list is built on the first call
 * and cached.
 */
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.DIContainer
{
    public class AssemblyTypesProvider : ITypesProvider
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IAssemblySource assemblySource;
        private IList<Type>? assemblyTypes;

        public AssemblyTypesProvider(IAssemblySource assemblySource)
        {
            this.assemblySource = assemblySource;
        }

        public IList<Type> GetTypes()
        {
            // Later calls return the same list instance, so the assembly source is read only once.
            if (assemblyTypes != null)
            {
                return assemblyTypes;
            }

            assemblyTypes = new List<Type>();

            foreach (var assembly in assemblySource.GetAssemblies())
            {
                LoggerUtil.Trace(logger, $"Loading types from assembly '{assembly.FullName}'.");
                assemblyTypes.AddRange(assembly.GetTypes());
                // Interfaces of other assemblies that this one serves are registered as well.
                foreach (var import in assembly.GetCustomAttributes(typeof(ImportServiceInterfacesAttribute), false).Cast<ImportServiceInterfacesAttribute>())
                {
                    // Only imported interfaces are checked against the list, with a linear
                    // Contains scan; types from assembly.GetTypes are appended as they are.
                    assemblyTypes.AddRange(import.Interfaces.Where(type => !assemblyTypes.Contains(type)));
                }
            }

            return assemblyTypes;
        }
    }
}
