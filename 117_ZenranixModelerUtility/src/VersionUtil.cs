/*
 * Turns internal version strings into display versions and compares versions. A string is split on
 * '.' and '-', keeping its leading integer parts. A string counts as the new scheme when it has at
 * least four parts, is not a development build, and its first three parts are 7.18.0 or higher.
 * Such strings show as major.minor.build, optionally with the fourth part as build number, while
 * all others are shown unchanged. CompareSuffixes ranks the text after the first '-' by a fixed
 * order of tags, and CompareParts compares part lists element by element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.Utility
{
    public static class VersionUtil
    {
        /// <summary>
        /// Determines the version number that the modeler should show to the user based on the internal version string
        /// </summary>
        /// <param name="versionString"></param>
        /// <param name="buildVersion"></param>
        /// <returns></returns>
        public static string GetDisplayVersion(string versionString, Version buildVersion)
        {
            if (!CheckForNewVersionScheme(versionString))
                return versionString;

            return GetDisplayVersion(GetNumericVersion(versionString, buildVersion));
        }

        public static string GetDisplayVersion(Version numericVersion)
        {
            return $"{numericVersion.Major}.{numericVersion.Minor}.{numericVersion.Build}";
        }

        public static string GetDisplayVersionWithBuildNumber(string versionString, Version buildVersion)
        {
            if (!CheckForNewVersionScheme(versionString))
                return versionString;

            Version numericVersion = GetNumericVersion(versionString, buildVersion);
            var buildNumber = GetParts(versionString)[3].ToString();
            return GetDisplayVersionWithBuildNumber(numericVersion, buildNumber);
        }

        public static string GetDisplayVersionWithBuildNumber(Version numericVersion, string buildNumber)
        {
            return GetDisplayVersion(numericVersion) + " (build " + buildNumber + ")";
        }

        private static bool CheckForNewVersionScheme(string versionString)
        {
            var newVersionSchemeStartVersion = new Version(7, 18, 0, 0);
            if (IsDevelopmentVersion(versionString))
                return false;
                
            var parts = GetParts(versionString);
            // Three parts are not enough, so "7.18.0" stays outside the new scheme.
            if (parts.Count < 4)
                return false;
                
            // if we are 7.18.0 or higher then we are in the new version scheme
            var schemaVersion = new Version(parts[0], parts[1], parts[2], 0);
            if (schemaVersion < newVersionSchemeStartVersion)
                return false;
            return true;
        }

        public static bool IsValidDisplayVersion(string versionString)
        {
            Version version;
            if (!Version.TryParse(versionString, out version))
                return false;
            return version.Build > -1 && version.Revision == -1;
        }

        private const string DEV_VERSION_SUFFIX = "-DEV";

        public static bool IsDevelopmentVersion(string versionString)
        {
            return GetParts(versionString).Count <= 2 || versionString.EndsWith(DEV_VERSION_SUFFIX);
        }

        public static List<int> GetParts(string versionString)
        {
            // Parsing stops at the first piece that is not an integer, so "7.18.2-rc1" gives [7,
            // 18, 2] and "7.x.3" gives [7].
            var parts = versionString.Split(new[] { '.', '-' });
            var result = new List<int>();
            foreach (var part in parts)
            {
                int intPart;
                if (!int.TryParse(part, out intPart))
                    break;
                result.Add(intPart);
            }
            return result;
        }

        public static Version GetNumericVersion(string modelerVersion, Version buildVersion)
        {
            var parts = GetParts(modelerVersion);
            using (var enumerator = parts.GetEnumerator())
            {
                var major = enumerator.MoveNext() ? enumerator.Current : buildVersion.Major;
                var minor = enumerator.MoveNext() ? enumerator.Current : buildVersion.Minor;
                var build = enumerator.MoveNext() ? enumerator.Current : buildVersion.Build;
                var revision = enumerator.MoveNext() ? enumerator.Current : buildVersion.Revision;
                return new Version(major, minor, build, revision);
            }
        }

        /// <summary>
        /// Keep sorted in ascending order
        /// </summary>
        private static readonly string[] knownSuffixes = { "alpha", "beta", "rc", "" };

        /// <summary>
        /// Negative, zero or positive as projectVersion's suffix ranks below, equal to or above
        /// modelerVersion's. The tag index decides first and the trailing number breaks ties:
        /// "1.0-beta2" against "1.0-rc1" gives -1, "1.0-rc2" against "1.0-rc10" gives -1, and
        /// "1.0-rc" against "1.0-rc1" gives -1.
        /// </summary>
        public static int CompareSuffixes(string projectVersion, string modelerVersion)
        {
            var projectVersionSuffix = GetVersionSuffix(projectVersion);
            var modelerVersionSuffix = GetVersionSuffix(modelerVersion);
            int suffixIndex, suffixNumber, modelerSuffixIndex, modelerSuffixNumber;
            GetSuffixVersion(projectVersionSuffix, out suffixIndex, out suffixNumber);
            GetSuffixVersion(modelerVersionSuffix, out modelerSuffixIndex, out modelerSuffixNumber);
            var diffInSuffixIndex = suffixIndex.CompareTo(modelerSuffixIndex);
            if (diffInSuffixIndex != 0)
            {
                return diffInSuffixIndex;
            }
            return suffixNumber.CompareTo(modelerSuffixNumber);
        }

        /// <summary>
        /// Stops at the first tag the suffix starts with whose remainder is empty or an integer, so
        /// "rc7" gives index 2 and number 7. The empty tag matches every string, so a suffix that
        /// is empty or all digits lands at index 3. If nothing matches, the index ends at 4 and
        /// number is 0, left by the last failed TryParse.
        /// </summary>
        private static void GetSuffixVersion(string suffix, out int knownSuffixIndex, out int number)
        {
            knownSuffixIndex = 0;
            number = 0;
            for (; knownSuffixIndex < knownSuffixes.Length; knownSuffixIndex++)
            {
                if (!suffix.StartsWith(knownSuffixes[knownSuffixIndex]))
                    continue;
                var numPart = suffix.Substring(knownSuffixes[knownSuffixIndex].Length);
                if (numPart == "" || int.TryParse(numPart, out number))
                    return;
            }
        }

        private static string GetVersionSuffix(string projectVersion)
        {
            // Keeps what follows the first '-', so "1.0-rc1" gives "rc1".
            return projectVersion.Split(new[] {'-'}).ToList().Skip(1).Separated("-");
        }

        /// <summary>
        /// Compares element by element. When one list is a prefix of the other, the shorter ranks
        /// lower: [7, 18] against [7, 18, 0] gives -1, and [7, 19] against [7, 18, 5] gives 1.
        /// </summary>
        public static int CompareParts(List<int> parts1, List<int> parts2)
        {
            var index = 0;
            while (true) 
            {
                if (parts1.Count == index)
                {
                    if (parts2.Count != index)
                        return -1;
                    return 0;
                }
                
                if (parts2.Count == index)
                    return 1;
                
                var diff = parts1[index] - parts2[index];
                if (diff != 0)
                {
                    if (diff >= 0)
                        return 1;
                    return -1;
                }
                index++;
            }
        }
    }
}
