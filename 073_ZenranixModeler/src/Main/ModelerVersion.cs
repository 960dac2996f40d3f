using System;
using System.Reflection;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    /// <summary>
    /// Version text for the running release. The string the app reports can be overridden at
    /// runtime, while the string built in stays fixed.
    /// </summary>
    public static class ModelerVersion
    {
        private static string versionText = VERSION;

        /// <summary>Auto-generated version number for the release build, manually specified for the dev build. Can be impersonated for the dev build.</summary>
        public static string GetVersionText()
        {
            return versionText;
        }

        internal static void SetVersionText(string value)
        {
            versionText = value;
        }

        private static string buildNumber = BUILD_NUMBER;

        /// <summary>Auto-generated with the release version number, to distinguish nightly builds.</summary>
        public static string GetBuildNumber()
        {
            return buildNumber;
        }

        internal static void SetBuildNumber(string value)
        {
            buildNumber = value;
        }

        /// <summary>Auto-generated version number.</summary>
        internal static Version GetBuildVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        private const string VERSION = "9.2.0.20531";
        private const string BUILD_NUMBER = "20531";

        /// <summary>
        /// Inclusive bounds for accepted legacy project versions. Only the first three parts of a
        /// project version are compared against them.
        /// </summary>
        internal const string EARLIEST_SUPPORTED_LEGACY_VERSION = "8.12.0";
        internal const string LATEST_SUPPORTED_LEGACY_VERSION = "8.18.99";

        /// <summary>
        /// Ignores SetVersionText and always returns the constant built into the assembly.
        /// </summary>
        internal static string GetRealVersionText()
        {
            return VERSION;
        }

        internal static bool IsDevelopmentVersion()
        {
            return VersionUtil.IsDevelopmentVersion(GetVersionText());
        }

        /// <summary>Real version without any changes to the version string. For printing in error reports, settings file, emails etc.</summary>
        internal static string GetRealDisplayVersion()
        {
            // Development strings are returned unchanged. Release strings go through
            // GetNumericVersion together with the assembly version before being formatted for
            // display.
            string versionString = GetRealVersionText();

            if (VersionUtil.IsDevelopmentVersion(versionString))
            {
                return versionString;
            }

            Version version = GetNumericVersion(versionString);
            return VersionUtil.GetDisplayVersion(version);
        }

        /// <summary>
        /// Version that can be shown to user or dev in the UI. E.g. title bar, project properties, app store etc.
        /// The dev version number is shown fully, release versions without build number.
        /// </summary>
        /// <returns>E.g. "8.0.0"</returns>
        internal static string GetDisplayVersion()
        {
            if (IsDevelopmentVersion())
            {
                return GetVersionText();
            }

            return VersionUtil.GetDisplayVersion(GetNumericVersion());
        }

        /// <summary>
        /// Version that can be shown to dev with the build number. E.g. modeler about dialog.
        /// </summary>
        /// <returns>E.g. "8.0.0-beta1 (build 6d29388879220a1680f7d717e3effdf50314e80c)"</returns>
        internal static string GetDisplayVersionWithBuildNumber()
        {
            if (IsDevelopmentVersion())
            {
                return GetVersionText();
            }

            return VersionUtil.GetDisplayVersionWithBuildNumber(GetNumericVersion(), buildNumber);
        }

        /// <summary>Genuine version based on the version string, as used in technical contexts such as ModelSdk version, backup version, updater comparison input etc.</summary>
        /// <returns>E.g. "8.0.0.0"</returns>
        internal static Version GetNumericVersion()
        {
            return GetNumericVersion(GetVersionText());
        }

        private static Version GetNumericVersion(string versionString)
        {
            return VersionUtil.GetNumericVersion(versionString, GetBuildVersion());
        }
    }
}
