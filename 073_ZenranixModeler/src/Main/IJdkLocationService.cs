using Zenranix.Common;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// FindDefaultJdkLocations leaves out versions it cannot find, so look up each JavaVersion
    /// before use. GetJdkMajorVersionNumber returns plain numbers such as 8, 11 or 17.
    /// </summary>
    public interface IJdkLocationService
    {
        /// <summary>
        /// Attempts to retrieve the location of all supported JDK versions installed on this machine.
        /// </summary>
        /// <returns>A dictionary of supported Java versions to their location, no default JDK is returned when not found.</returns>
        Dictionary<JavaVersion, string> FindDefaultJdkLocations();

        /// <summary>
        /// Determines whether a directory contains all the supported JDK's or a specific one.
        /// Also ensures each JDK has the proper version and a JRE installation.
        /// </summary>
        /// <param name="javaHomeDir">The directory where the JDK is installed.</param>
        /// <param name="javaVersion">A specific java version to check for</param>
        /// <returns>A Success if everything is OK, or a Failure with the cause of the issue.</returns>
        Result DoesDirectoryContainRequiredJdk(string javaHomeDir, JavaVersion javaVersion);

        /// <summary>
        /// Retrieve the major java version number (example 8, 11, 17)
        /// </summary>
        /// <param name="javaHomeDir">A full path to a JDK directory</param>
        /// <returns>A Success with the version number or a Failure with the cause of the issue</returns>
        Result<int> GetJdkMajorVersionNumber(string javaHomeDir);
    }
}
