using System;
using Zenranix.Modeler.Internationalization;
using System.Linq;

namespace Zenranix.Modeler.Utility.Versioning
{
	/// <summary>
	/// Supplies the Studio Pro version in several forms, plus checks for whether a project version
	/// is supported.
	/// </summary>
	public interface IModelerVersionProvider
	{
		/// <summary>
		/// Returns the current version based the copy of metadata checked out from SVN (i.e. as requested from OS).
		///
		/// The structure of metadata is described in property manager by putting a comment on
		/// ConfigurationItemBuildNumber.cs file at path /Source/C#-code/OperatingSystemUsage/.
		/// </summary>
		string GetVersion();

		/// <summary>
		/// Parses the given version string and returns a valid version. Intended use
		/// is to provide the version of a loaded model, not the version of the source model.
		/// </summary>
		/// <param name="version">A version string in the form of x.y.z.t</param>
		string GetVersion(string version);

		/// <summary>
		/// Returns the current version with build number for release branches or with revision for non-release branches
		/// </summary>
		string GetVersionWithBuildNumber();

		/// <summary>
		/// Returns the exact current version with build number (ignores actual branch, builds on buildserver always have build number)
		/// </summary>
		string GetRealVersionWithBuildNumber();

		/// <summary>
		/// Returns the current version in a string readable for the user.
		/// </summary>
		/// <param name="includePreReleaseVersionSuffix">
		///		When a ConfigurationItemBuildNumber.cs does not provide a prerelease suffix,
		///		the mapping to product version PreRelease is omitted from the result.
		///		To use this option, supply the SUFFIX variable when running the build using sconsmake.exe. For example:
		///		'sconsmake release rebuildall SUFFIX=alpha'
		///		
		///		This property can be used to exclude the prerelease version suffix such that the result is suggest a stable version, e.g.:
		///			7.4 -> 7.4.0
		///		This is used to prefix app package migrations with a version that is not influenced by prerelease suffixes, because separately:
		///			7.3.2.10062 -> 7.3.2
		///
		///		Attention:
		///		Now that there's not a single version for a sprint, this property is no longer effective, and is ignored.
		/// </param>
		string GetDisplayVersion (bool includePreReleaseVersionSuffix = true, bool includeBuildNumber = false);

		/// <summary>
		/// Returms the version as numeric value. Format <see cref="Version"/> as in the used Version C# class.
		/// Csan be used -per example- for sorting or preference evaluation purposes.
		/// <exception>ArgumentException if the version in source version control
		/// is not in correct format</exception>
		/// </summary>
		System.Version GetNumericVersion();

		/// <summary>
		/// Returns the build number part, with a preceding tilde, e.g. ~BUILD_NUMBER if a non empty build number is available.
		/// Otherwise it returns an empty string.
		///
		/// The idea is that the result can be appended to the output of
		/// <code>GetModelerVersion()/code> or any of its derivatives to print a complete unique version string.
		///
		/// The approach with a tilde is otherwise <b>not</b> technically compatible with the .NET implementation
		/// of <code>Version</code> class.
		/// </summary>
		string GetBuildNumber();

		/// <summary>
		/// Returns whether this is version on this client is considerd a development build (as opposed to a release or customer build)
		/// </summary>
		bool IsDevelopmentVersion();

		/// <summary>
		/// Returns whether <paramref name="version"/> is considerd a development build (as opposed to a release or customer build)
		/// </summary>
		bool IsDevelopmentVersion(string version);

		/// <summary>
		/// Returns the complete user agent string to be used
		/// as a general identifier of Studio Pro.
		/// </summary>
		string GetModelerUserAgent();

		/// <summary>
		/// Checks if version on this client is at least zenranix 7
		/// </summary>
		Result CheckProjectVersion(string version);

		/// <summary>
		/// Returns true if the given version is too new for the maximum supported version
		/// </summary>
		/// <returns></returns>
		bool IsTooNew(string projectVersion);
	}
}
