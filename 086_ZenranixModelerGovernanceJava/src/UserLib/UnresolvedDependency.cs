/*
 * A jar whose "Required.by" file names a jar that is not in the user-lib folder. IsDependentOnJar
 * keeps the expected lowercased file name.
 */
using Zenranix.Modeler.Governance.Java.Jar;

namespace Zenranix.Modeler.Governance.Java.UserLib
{
    public class UnresolvedDependency : UserLibDependency
    {
        public JarFile Jar { get; }
        public string IsDependentOnJar { get; }

        public UnresolvedDependency(JarFile matchingJar, string dependentOnFileName)
        {
            this.Jar = matchingJar;
            IsDependentOnJar = dependentOnFileName;
        }
    }
}
