using Zenranix.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using RestSharp;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// FindDefaultGradleLocation suggests a directory, DoesDirectoryContainSupportedGradle
    /// validates it with a cause on Failure, and GetGradleRunnerPath maps it to the runner.
    /// </summary>
    public interface IGradleLocationService
    {
        /// <summary>
        /// Get the gradle runner for the specified Gradle home directory.
        /// </summary>
        /// <param name="gradleHome">The directory where Gradle is installed.</param>
        /// <returns>The path to the Gradle runner that should be used.</returns>
        string GetGradleRunnerPath(string gradleHome);

        /// <summary>
        /// Determines whether a directory contains a Gradle installation.
        /// </summary>
        /// <param name="gradleHome">The directory where Gradle is installed.</param>
        /// <returns>A Success if everything is OK, or a Failure with the cause of the issue.</returns>
        Result DoesDirectoryContainSupportedGradle(string gradleHome);

        /// <summary>
        /// Attempts to find the location of the Gradle installation on disk.
        /// </summary>
        string FindDefaultGradleLocation();
    }
}
