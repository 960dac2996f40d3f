using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Provides locations of java installations.
    /// </summary>
    public interface IJavaLocationProvider
    {
        /// <summary>
        /// The result is what the build sets as JAVA_HOME for the chosen Java version.
        /// </summary>
        string JavaHomeDir(JavaVersion javaVersion);

        string JavaExePath(JavaVersion javaVersion);
    }
}
