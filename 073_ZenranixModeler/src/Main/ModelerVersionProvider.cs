/*
 * Exposes the static ModelerVersion values through an injectable service and decides whether a
 * project file written by another version may be opened. The constructor applies any impersonated
 * version from the developer settings to ModelerVersion's shared static state. After one instance
 * is built, every caller of GetVersionText in the process sees that value, while the Real methods
 * keep returning the compiled constant. CheckProjectVersion rejects unreadable versions and
 * accepts development versions and any project inside the configured legacy range. Otherwise it
 * rejects versions below that range, versions newer than the modeler and versions with a different
 * first part.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
    [Service(typeof(IModelerVersionProvider))]
    internal class ModelerVersionProvider : IModelerVersionProvider
    {
        public ModelerVersionProvider(IDevSettingsProvider devSettingsProvider, IProductNameProvider productNameProvider)
        {
            this.productNameProvider = productNameProvider;

            // SetVersionText writes a static field, so an impersonated version stays in effect for
            // the whole process, not just this instance; without an option value the compiled
            // version text is kept.
            Zenranix.Modeler.Utility.Option<string?> impersonatedVersion = devSettingsProvider.ImpersonatedVersion;

            if (impersonatedVersion.HasValue)
            {
                ModelerVersion.SetVersionText(impersonatedVersion.Value!);
            }
        }

        public string GetVersionText()
        {
            return ModelerVersion.GetVersionText();
        }

        public string GetModelerUserAgent()
        {
            // For a development version this is the full version text; otherwise it is
            // VersionUtil's display form of the numeric version plus the build number.
            string versionString = GetDisplayVersionWithBuildNumber();
            return $"Zenranix Modeler {versionString}";
        }

        public string GetRealVersionText()
        {
            return ModelerVersion.GetRealVersionText();
        }

        public string GetDisplayVersion()
        {
            return ModelerVersion.GetDisplayVersion();
        }

        public string GetDisplayVersion(string versionString)
        {
            // Pairs the given string with the executing assembly's version before VersionUtil
            // formats it.
            Version version = GetBuildVersion();
            return VersionUtil.GetDisplayVersion(versionString, version);
        }

        /// <summary>The version in three numbers (e.g. 10.21.0); a development version unchanged.</summary>
        public string GetVersion()
        {
            return GetVersion(GetVersionText());
        }

        public string GetVersion(string version)
        {
            return Zenranix.Modeler.Utility.Versioning.ModelerVersion.GetVersion(version);
        }

        /// <summary>
        /// Returns the version text unchanged, with no build number appended, so impersonation
        /// applies here.
        /// </summary>
        public string GetVersionWithBuildNumber()
        {
            return GetVersionText();
        }

        /// <summary>
        /// Returns the compiled constant, which impersonation does not affect.
        /// </summary>
        public string GetRealVersionWithBuildNumber()
        {
            return GetRealVersionText();
        }

        /// <summary>The pre-release suffix is no longer kept apart, so includePreReleaseVersionSuffix is ignored.</summary>
        public string GetDisplayVersion(bool includePreReleaseVersionSuffix, bool includeBuildNumber = false)
        {
            return includeBuildNumber ? GetDisplayVersionWithBuildNumber() : GetDisplayVersion();
        }

        public string GetBuildNumber()
        {
            return ModelerVersion.GetBuildNumber();
        }

        public string GetDisplayVersionWithBuildNumber()
        {
            return ModelerVersion.GetDisplayVersionWithBuildNumber();
        }

        public Version GetNumericVersion()
        {
            return ModelerVersion.GetNumericVersion();
        }

        public Version GetBuildVersion()
        {
            return ModelerVersion.GetBuildVersion();
        }

        public bool IsDevelopmentVersion()
        {
            return ModelerVersion.IsDevelopmentVersion();
        }

        public bool IsDevelopmentVersion(string version)
        {
            return VersionUtil.IsDevelopmentVersion(version);
        }

        public Result CheckProjectVersion(string projectVersion)
        {
            // Checks against the current, possibly impersonated, version text and the inclusive
            // legacy range constants from ModelerVersion.
            return CheckProjectVersion(projectVersion, GetVersionText(), ModelerVersion.EARLIEST_SUPPORTED_LEGACY_VERSION, ModelerVersion.LATEST_SUPPORTED_LEGACY_VERSION);
        }

        /// <summary>
        /// Check if it is ok to open a .mpr from the given version in the current modeler version.
        ///
        /// Dev versions are all considered the same. Parts after dashes are ignored.
        /// Beta/RC/GA and x.x/x.x.x parts are considered the same.
        /// e.g. 2.4-beta3 is compatible with 2.4.x, 2.4-GA, 2.4-RC2.
        /// e.g. 2.4.x is compatible with 2.4.z, 2.4-GA, 2.4-RC2 etc.
        ///
        /// 2.4 and 2.5 cannot both be used to modify a project.
        /// Exactly one our modelers handles all the in between versions.
        /// </summary>
        internal Result CheckProjectVersion(string projectVersion, string modelerVersion, string earliestSupportedLegacyVersion, string latestSupportedLegacyVersion)
        {
            var versionParts = VersionUtil.GetParts(projectVersion);

            // A version from which VersionUtil extracts no parts is rejected before any other rule
            // is tried.
            if (versionParts.Count < 1)
            {
                return Result.Failure($"its version '{projectVersion}' is not readable.");
            }

            // Any development project version is accepted, whatever the modeler version is.
            if (VersionUtil.IsDevelopmentVersion(projectVersion))
            {
                return Result.Success();
            }

            return CheckReleaseVersions(modelerVersion, projectVersion, earliestSupportedLegacyVersion, latestSupportedLegacyVersion);
        }

        private Result CheckReleaseVersions(string modelerVersion, string projectVersion, string earliestSupportedLegacyVersion, string latestSupportedLegacyVersion)
        {
            var modelerVersionParts = VersionUtil.GetParts(modelerVersion);
            var projectVersionParts = VersionUtil.GetParts(projectVersion);

            var latestSupportedLegacyVersionParts = VersionUtil.GetParts(latestSupportedLegacyVersion);
            var earliestSupportedLegacyVersionParts = VersionUtil.GetParts(earliestSupportedLegacyVersion);

            /* Historically, only major+minor part was checked.
             * Now, because projects created with the versioning scheme 8.0.0.x have the form X.Y.Z.x,
             * we have to check more parts so we can configure the accepted range. */
            var relevantProjectVersionParts = projectVersionParts.Take(3).ToList();

            // Only the first three project parts are compared, and both bounds are inclusive, so a
            // fourth part such as a build number is ignored: a project whose parts begin 8, 18, 99
            // is accepted whatever follows.
            bool isSupportedLegacyVersion = VersionUtil.CompareParts(relevantProjectVersionParts, earliestSupportedLegacyVersionParts) >= 0 &&
                                            VersionUtil.CompareParts(relevantProjectVersionParts, latestSupportedLegacyVersionParts) <= 0;

            if (isSupportedLegacyVersion)
            {
                return Result.Success();
            }

            // These are built only after the range check fails and are used in the messages below;
            // the product name is looked up from the project's display version.
            string versionString = GetDisplayVersion(projectVersion);
            string productName = productNameProvider.GetProductNameByVersion(versionString);

            // The rules are tried in order: below the legacy range (using all project parts),
            // newer than this modeler, then a different first part. A project that passes all
            // three, such as one with the same first part that is not newer, is accepted.
            if (VersionUtil.CompareParts(projectVersionParts, earliestSupportedLegacyVersionParts) < 0)
            {
                return Result.Failure($"it was created with version {versionString} of {productName}. Please open it in any version in the range from {earliestSupportedLegacyVersion} to {latestSupportedLegacyVersion} first.");
            }
            else if (IsTooNew(projectVersion, modelerVersion))
            {
                return Result.Failure($"it was created with a newer version of Zenranix Studio Pro ({versionString}).");
            }
            else if (projectVersionParts[0] != modelerVersionParts[0])
            {
                return Result.Failure($"it was created with version {versionString} of {productName}, which is incompatible with this version of Zenranix Studio Pro.");
            }

            return Result.Success();
        }

        public bool IsTooNew(string projectVersion)
        {
            return IsTooNew(projectVersion, GetVersionText());
        }

        private static bool IsTooNew(string projectVersion, string modelerVersion)
        {
            // A development modeler never counts a project as too new.
            if (VersionUtil.IsDevelopmentVersion(modelerVersion))
            {
                return false;
            }

            var modelerVersionParts = VersionUtil.GetParts(modelerVersion);

            // The project's first three parts are compared with all of the modeler's parts; when
            // they compare equal, CompareSuffixes decides, so on an otherwise equal version only a
            // later suffix makes the project too new.
            int comparison = VersionUtil.CompareParts(
                VersionUtil.GetParts(projectVersion).Take(3).ToList(),
                modelerVersionParts
            );

            int suffixComparison = VersionUtil.CompareSuffixes(projectVersion, modelerVersion);

            return (comparison > 0) || (comparison == 0 && suffixComparison > 0);
        }

        /// <summary>
        /// Used only to name the product in the failure messages of CheckReleaseVersions.
        /// </summary>
        private readonly IProductNameProvider productNameProvider;
    }
}
