/*
 * Extends the Versioning interface of the same name with version text, display formats, numeric
 * and build versions, and checks of a project version string against this modeler.
 */
using System;

namespace Zenranix.Modeler.Utility
{
    public interface IModelerVersionProvider : Versioning.IModelerVersionProvider
    {
        string GetVersionText();
        string GetModelerUserAgent();
        string GetRealVersionText();
        string GetDisplayVersion();
        string GetDisplayVersion(string versionString);
        string GetDisplayVersionWithBuildNumber();

        Version GetNumericVersion();
        Result CheckProjectVersion(string projectVersion);

        bool IsTooNew(string projectVersion);
        Version GetBuildVersion();
        bool IsDevelopmentVersion();
        bool IsDevelopmentVersion(string version);
    }
}
