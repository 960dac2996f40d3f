/*
 * Exposes the static ModelerVersion helpers through an injectable service and decides whether a
 * project's recorded version can be opened. The constructor passes any impersonated version from
 * developer settings to ModelerVersion, so version checks that go through ModelerVersion can be
 * affected by it. CheckProjectVersion tests, in order: readability, development builds, an
 * inclusive legacy range, too old, too new, and finally a major-version match. Failure messages
 * are lowercase sentence fragments with placeholders filled from the arguments.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Versioning;

namespace Zenranix.Modeler.Versioning;

[Service]
class ModelerVersionProvider : Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider
{
	private readonly Main.IProductNameProvider productNameProvider;

	public ModelerVersionProvider(Main.IDevSettingsProvider devSettingsProvider, Main.IProductNameProvider productNameProvider)
	{
		this.productNameProvider = productNameProvider;

		Zenranix.Modeler.Utility.Option<string> impersonatedVersion = devSettingsProvider.ImpersonatedVersion;
		if (impersonatedVersion.HasValue)
		{
			ModelerVersion.SetImpersonatedVersion(impersonatedVersion.Value);
		}
	}

	public string GetVersionWithBuildNumber()
	{
		return ModelerVersion.GetVersionWithBuildNumber();
	}

	public string GetRealVersionWithBuildNumber()
	{
		return ModelerVersion.GetRealVersionWithBuildNumber();
	}

	public string GetVersion()
	{
		return ModelerVersion.GetVersion();
	}

	public string GetVersion(string version)
	{
		return ModelerVersion.GetVersion(version);
	}

	public string GetDisplayVersion(bool includePreReleaseVersionSuffix, bool includeBuildNumber)
	{
		return ModelerVersion.GetDisplayVersion(includePreReleaseVersionSuffix, includeBuildNumber);
	}

	public Version GetNumericVersion()
	{
		return ModelerVersion.GetNumericVersion();
	}

	public string GetBuildNumber()
	{
		return ModelerVersion.GetBuildNumber();
	}

	public bool IsDevelopmentVersion()
	{
		return ModelerVersion.IsDevelopmentVersion();
	}

	public bool IsDevelopmentVersion(string version)
	{
		return ModelerVersion.IsDevelopmentVersion(version);
	}

	/// <summary>
	/// Uses the display version without any pre-release suffix but with the build number.
	/// </summary>
	public string GetModelerUserAgent()
	{
		return "Zenranix Modeler " + ModelerVersion.GetDisplayVersion(false, true);
	}

	public Result CheckProjectVersion(string version)
	{
		// Checks against the running version with its build number and an inclusive supported
		// legacy range of 10.21.0 through 10.24.99.
		return this.CheckProjectVersion(version, this.GetVersionWithBuildNumber(), "10.21.0", "10.24.99");
	}

	internal Result CheckProjectVersion(string projectVersion, string modelerVersion, string earliestSupportedLegacyVersion, string latestSupportedLegacyVersion)
	{
		var projectVersionParts = projectVersion.GetParts();

		if (projectVersionParts.Count < 1)
		{
			return Result.Failure("its version '{0}' is not readable.", projectVersion);
		}

		// A project saved by a development build passes with no further checks.
		if (ModelerVersion.IsDevelopmentVersion(projectVersion))
		{
			return Result.Success();
		}

		return this.CheckReleaseVersions(projectVersion, modelerVersion, earliestSupportedLegacyVersion, latestSupportedLegacyVersion);
	}

	private Result CheckReleaseVersions(string projectVersion, string modelerVersion, string earliestSupportedLegacyVersion, string latestSupportedLegacyVersion)
	{
		List<int> modelerVersionParts = modelerVersion.GetParts();
		List<int> projectVersionParts = projectVersion.GetParts();

		List<int> latestSupportedLegacyVersionParts = latestSupportedLegacyVersion.GetParts();
		List<int> earliestSupportedLegacyVersionParts = earliestSupportedLegacyVersion.GetParts();
		// Only the first three parts are compared with the range, so a build number can't push a
		// version past its end. For example, 10.24.5.12345 becomes [10, 24, 5], which lies inside
		// the range and passes.
		List<int> projectVersionWithoutSuffix = projectVersionParts.Take(3).ToList();

		if (projectVersionWithoutSuffix.CompareParts(earliestSupportedLegacyVersionParts) >= 0 && projectVersionWithoutSuffix.CompareParts(latestSupportedLegacyVersionParts) <= 0)
		{
			return Result.Success();
		}

		var projectVersionFromFile = GetVersion(projectVersion);
		var productName = productNameProvider.GetProductNameByVersion(projectVersionFromFile);

		// This uses all project parts. A version below the range's start fails with a message
		// asking the user to open it in a version inside the range first.
		if (projectVersionParts.CompareParts(earliestSupportedLegacyVersionParts) < 0)
		{
			return Result.Failure("it was created with version {0} of {1}. Please open it in any version in the range from {2} to {3} first.", projectVersionFromFile, productName, earliestSupportedLegacyVersion, latestSupportedLegacyVersion);
		}

		if (IsTooNew(projectVersion, modelerVersion))
		{
			return Result.Failure("it was created with a newer version of Zenranix Studio Pro ({0}).", projectVersionFromFile);
		}

		// Example: project 11.3.0 with modeler 11.6.2.4000 is outside the legacy range, not older,
		// and not newer, and its major 11 matches, so it passes. Project 10.25.0 with an 11.x
		// modeler passes the same checks but fails here.
		if (projectVersionParts[0] == modelerVersionParts[0])
		{
			return Result.Success();
		}

		return Result.Failure("it was created with version {0} of {1}, which is incompatible with this version of Zenranix Studio Pro.", projectVersionFromFile, productName);
	}

	public bool IsTooNew(string version)
	{
		return IsTooNew(version, this.GetVersionWithBuildNumber());
	}

	private static bool IsTooNew(string projectVersion, string modelerVersion)
	{
		// A development build of the modeler never treats a project as too new.
		if (ModelerVersion.IsDevelopmentVersion(modelerVersion))
		{
			return false;
		}

		List<int> modelerVersionParts = modelerVersion.GetParts();
		List<int> projectVersionParts = projectVersion.GetParts();

		// Only the project's first three parts are compared, against all parts of the modeler
		// version.
		return projectVersionParts.Take(3).ToList().CompareParts(modelerVersionParts) > 0;
	}
}
