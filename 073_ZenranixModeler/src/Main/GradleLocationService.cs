using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Gradle as the modeler uses it on Windows: bin\gradle.bat in a Gradle home directory. The
    /// default is the newest gradle-* directory shipped beside the modeler, else GRADLE_HOME.
    /// </summary>
    [Service]
    public class GradleLocationService : IGradleLocationService
    {
        private readonly IFileSystem fileSystem;

        public GradleLocationService(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
        }

        public string GetGradleRunnerPath(string gradleHome)
        {
            return Path.Combine(gradleHome, "bin", "gradle.bat");
        }

        public Result DoesDirectoryContainSupportedGradle(string gradleHome)
        {
            if (string.IsNullOrEmpty(gradleHome))
            {
                return Result.Failure("Gradle is not set.");
            }

            if (!fileSystem.DirectoryExists(gradleHome) || !fileSystem.FileExists(GetGradleRunnerPath(gradleHome)))
            {
                return Result.Failure("Gradle was not found.");
            }

            return Result.Success();
        }

        /// <summary>
        /// An empty string when neither place holds Gradle.
        /// </summary>
        public string FindDefaultGradleLocation()
        {
            // AppDomain.CurrentDomain.BaseDirectory is the ./Modeler/ directory, as for the bundled JDK.
            var basePath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
            var bundled = fileSystem.DirectoryExists(basePath)
                ? fileSystem.GetDirectories(basePath, "gradle-*").OrderByDescendingAlphaNumeric(directory => directory).FirstOrDefault()
                : null;
            if (bundled != null && DoesDirectoryContainSupportedGradle(bundled).Successful)
            {
                return bundled;
            }

            var gradleHome = Environment.GetEnvironmentVariable("GRADLE_HOME");
            return !string.IsNullOrEmpty(gradleHome) && DoesDirectoryContainSupportedGradle(gradleHome).Successful ? gradleHome : string.Empty;
        }
    }
}
