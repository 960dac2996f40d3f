using System;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Version text and checks for comparing the running tool with a project's stored version.
    /// </summary>
    public interface IModelerVersionProvider
    {
        string GetVersionText();
        string GetModelerUserAgent();
        string GetRealVersionText();
        string GetDisplayVersion();
        string GetDisplayVersion(string versionString);
        string GetDisplayVersionWithBuildNumber();

        Version GetNumericVersion();
        /// <summary>
        /// Checks whether a project written by the given version can be opened.
        /// </summary>
        Result CheckProjectVersion(string projectVersion);

        bool IsTooNew(string projectVersion);
        Version GetBuildVersion();
        bool IsDevelopmentVersion();
        bool IsDevelopmentVersion(string version);

        // the members that callers of the Versioning generation's interface call
        string GetVersion();
        string GetVersion(string version);
        string GetVersionWithBuildNumber();
        string GetRealVersionWithBuildNumber();
        string GetDisplayVersion(bool includePreReleaseVersionSuffix, bool includeBuildNumber = false);
        string GetBuildNumber();
    }
}
