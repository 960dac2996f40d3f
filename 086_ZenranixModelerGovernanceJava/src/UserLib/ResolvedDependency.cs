using Zenranix.Modeler.Governance.Java.Jar;

namespace Zenranix.Modeler.Governance.Java.UserLib
{
    /// <summary>
    /// Dependency from a jar file to a jar file that was identified by how they where
    /// specified as necessary in the userlib.
    /// </summary>
    public class ResolvedDependency : UserLibDependency
    {
        public JarFile Jar { get; }
        public JarFile IsDependentOnJar { get; }

        public ResolvedDependency(JarFile jar, JarFile dependentOnJar)
        {
            Jar = jar;
            IsDependentOnJar = dependentOnJar;
        }
    }
}
