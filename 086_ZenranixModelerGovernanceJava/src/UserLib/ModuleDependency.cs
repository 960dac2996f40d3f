using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Governance.Java.Jar;

namespace Zenranix.Modeler.Governance.Java.UserLib
{
    /// <summary>
    /// Dependency from a module to a specific version of a jar file that the module
    /// is dependent on.
    /// </summary>
    public class ModuleDependency : UserLibDependency
    {
        public string ModuleName { get; }
        public JarFile IsDependentOnJar { get; }

        /// <summary>
        /// Prefix that a version marker file for this module must start with, e.g. jar
        /// "foo-1.2.jar" and module "Orders" give "foo-1.2.Orders.". Assumes the jar name ends in
        /// ".jar".
        /// </summary>
        public string ModuleVersionFileNameWithoutExtension
        {
            get
            {
                var jarName = IsDependentOnJar.Name;
                return jarName[..^".jar".Length] + $".{ModuleName}.";
            }
        }

        // NullableReferenceType: assigned later, because the module dependencies need to be matched against specific files
        public Option<string> ModuleVersion { get; set; }

        public ModuleDependency(string moduleName, JarFile isDependentOnJar)
        {
            ModuleName = moduleName;
            IsDependentOnJar = isDependentOnJar;
        }
    }
}
