using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Utility.Versioning
{
	/// <summary>
	/// Provides a consistent versioning system (using four-number version strings)
	/// between all MPR versions as well as their corresponding modelers.
	/// </summary>
	public static class ModelerVersion
	{
		public const string EARLIEST_SUPPORTED_LEGACY_VERSION = "10.21.0";
		public const string LATEST_SUPPORTED_LEGACY_VERSION = "10.24.99";

		private const string DEV_SUFFIX = "-dev";

		private static string buildNumber = ConfigurationManager.AppSettings["BuildNumber"];
		private static string preReleaseVersionSuffix = ConfigurationManager.AppSettings["PreReleaseVersionSuffix"];

		/// <summary>
		/// Only the first three assembly version numbers are used; the build number comes from
		/// configuration.
		/// </summary>
		private static readonly string versionTriplet = ObjectUtil.ThrowIfNull(Assembly.GetExecutingAssembly().GetName().Version).ToString(3);
		private static readonly string realVersion = versionTriplet + (string.IsNullOrEmpty(buildNumber) ? DEV_SUFFIX : $".{buildNumber}");
		/// <summary>
		/// Starts as the real version and changes only through SetImpersonatedVersion.
		/// </summary>
		private static string version = realVersion;

		/// <summary>
		/// Obtains the version number of this modeler instance as a string consisting of three numbers separated by dots (e.g. 10.20.0).
		/// </summary>
		/// <returns>The version number of this modeler as a string consisting of three numbers separated by dots.</returns>
		public static string GetVersion()
		{
			return GetVersion(version);
		}

		public static string GetRealVersion()
		{
			return GetVersion(realVersion);
		}

		/// <summary>
		/// Converts a version number to its three-number representation.
		/// A four-number representation of a version number is formatted as [major].[minor].[build].[revision], for example 6.2.2.18000.
		/// An example of a three-number representation is [major].[minor].[build], and this format is what the function will return: 6.2.2.
		/// Versions before 7.18.0 will not be changed as the revision number did not have any significance before.
		/// This function will be invoked in the following scenarios:
		///  - Checking for modeler or app container updates: we want to compare versions without the revision significance.
		///  - Sending feedback: we want to anonymize the revision number.
		/// </summary>
		/// <param name="versionString">The full version number in [major].[minor].[build].[revision] format.</param>
		public static string GetVersion(string versionString)
		{
			if (IsDevelopmentVersion(versionString))
			{
				return versionString;
			}

			if (IsOldVersionScheme(versionString))
			{
				return versionString;
			}

			// Here the version has at least four parts and is 7.18 or later, so dropping the
			// revision is safe: "10.21.0.1234" becomes "10.21.0".
			var numericVersion = VersionUtil.GetNumericVersion(versionString);
			return $"{numericVersion.Major}.{numericVersion.Minor}.{numericVersion.Build}";
		}

		/// <returns>The version number of this modeler as a string consisting of three numbers separated by dots, 
		/// including the BuildNumber as a 4th number in a non-dev build.</returns>
		public static string GetVersionWithBuildNumber()
		{
			return version;
		}
		
		/// <returns>The version number of this modeler as a string consisting of three numbers separated by dots, 
		/// including the BuildNumber as a 4th number in a non-dev build.</returns>
		/// <remarks>Use this only if you need to override the version to impersonate (e.g. used in tests)</remarks>
		public static string GetRealVersionWithBuildNumber()
		{
			return realVersion;
		}

		/// Serves us to distinguish modelers and AppPackages built of the same version but different build numbers at different times.
		/// E.g. some user will share an AppPackage with the modeler version and build number - developers on your team will know the build.
		public static string GetDisplayVersion(bool includePreReleaseVersionSuffix = true, bool includeBuildNumber = false)
		{
			if (IsDevelopmentVersion())
			{
				return version;
			}

			var preReleaseVersionText = "";
			// With no suffix configured the suffix is never shown, whatever the caller asked for.
			if (string.IsNullOrEmpty(preReleaseVersionSuffix))
			{
				includePreReleaseVersionSuffix = false;
			}
			else
			{
				// "-beta-3" is shown as "Beta 3"; any other suffix is shown without its leading
				// dash, e.g. "-rc1" becomes "rc1".
				var match = new Regex("-beta-(\\d+)", RegexOptions.IgnoreCase).Match(preReleaseVersionSuffix);
				var betaNumber = match.Success ? int.Parse(match.Groups[1].Value) : -1;
				preReleaseVersionText = betaNumber > -1 ? $"Beta {betaNumber}" : preReleaseVersionSuffix.RemovePrefix("-");
			}

			// Without a build number the build part is never shown.
			if (string.IsNullOrEmpty(buildNumber))
			{
				includeBuildNumber = false;
			}

			if (includePreReleaseVersionSuffix && includeBuildNumber)
			{
				return $"{GetVersion()} {preReleaseVersionText} (build {buildNumber})";
			}

			if (includePreReleaseVersionSuffix)
			{
				return $"{GetVersion()} {preReleaseVersionText}";
			}

			if (includeBuildNumber)
			{
				return $"{GetVersion()} (build {buildNumber})";
			}
			
			// Just return the version triplet from GetVersion.
			return GetVersion();
		}
		
		/// <summary>
		/// Versions with fewer than four parts are returned unchanged; otherwise "10.21.0.1234"
		/// becomes "10.21.0 (build 1234)".
		/// </summary>
		public static string GetDisplayVersion(string versionString)
		{
			var parts = VersionUtil.GetParts(versionString);

			if (parts.Count < 4)
			{
				return versionString;
			}

			var buildNumber = parts[3];

			return $"{GetVersion(versionString)} (build {buildNumber})";
		}

		public static Version GetNumericVersion()
		{
			return VersionUtil.GetNumericVersion(version);
		}

		/// <returns>"-dev" on development version, build number on release versions.</returns>
		public static string GetBuildNumber()
		{
			if (!string.IsNullOrEmpty(buildNumber))
			{
				return buildNumber;
			}
			return DEV_SUFFIX;
		}

		/// <summary>
		/// Determines whether the modeler instance is a development version.
		/// A version number is determined to be a development version if it relates to a private commit (and therefore doesn't have a build number)
		/// or is a major/minor version (and therefore doesn't have a revision number).
		/// Examples: 10.21.0-dev, 10.20, 10.19, 11.0 are legacy/new development versions.
		/// </summary>
		/// <returns>True if the version is a development version, false otherwise.</returns>
		public static bool IsDevelopmentVersion()
		{
			return IsDevelopmentVersion(version);
		}

		/// <summary>
		/// Determines whether the specified version number is a development version.
		/// A version number is determined to be a development version if it relates to a private commit (and therefore doesn't have a build number)
		/// or is a major/minor version (and therefore doesn't have a revision number).
		/// Examples: 10.21.0-dev, 10.20, 10.19, 11.0 are legacy/new development versions.
		/// </summary>
		/// <param name="versionString">The version number to check.</param>
		/// <returns>True if the version is a development version, false otherwise.</returns>
		public static bool IsDevelopmentVersion(string versionString)
		{
			// Parsing stops at the first non-numeric part, so "10.21.0-dev" still has three parts
			// and is caught by the suffix check.
			return VersionUtil.GetParts(versionString).Count <= 2 || versionString.EndsWith(DEV_SUFFIX, StringComparison.InvariantCultureIgnoreCase);
		}

		/// <summary>
		/// Determines whether the specified version uses the old version scheme.
		/// The provided version should be of the form AA.BB.CC.DD; shorter versions are treated as old.
		/// </summary>
		/// <param name="versionString">The version number.</param>
		/// <returns>True if the version uses the old scheme (i.e. is smaller than 7.18.0), false otherwise.</returns>
		public static bool IsOldVersionScheme(string versionString)
		{
			// Fewer than four parts counts as the old scheme, so such versions are returned
			// unchanged by GetVersion.
			var versionParts = VersionUtil.GetParts(versionString);
			if (versionParts.Count < 4)
			{
				return true;
			}

			var version = new Version(versionParts[0], versionParts[1], versionParts[2], 0);
			// 7.18.0 is the first version that uses the full version string.
			var firstNewSchemeVersion = new Version(7, 18, 0, 0);

			return version < firstNewSchemeVersion;
		}

		/// <summary>
		/// Changes what GetVersion, GetNumericVersion and the display methods report for the whole
		/// process; the real version is unaffected.
		/// </summary>
		public static void SetImpersonatedVersion(string versionString)
		{
			version = versionString;
		}
	}
}
