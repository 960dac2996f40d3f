/*
 * Parses and compares four-part version strings whose last part may be non-numeric. Major, minor
 * and build are integers, while the revision stays a string. IsGreaterThan therefore compares the
 * numeric parts first, then the revisions, numerically when both parse as integers and ordinally
 * otherwise.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.VersionControl
{
    public class MdaVersion
    {
        public MdaVersion(int major, int minor, int build, string revision)
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public MdaVersion(string version)
        {
            // Standard parse path. "9.24.1.12345" yields Revision "12345", while "9.24" leaves
            // Build at -1 and Revision as "-1".
            var parsedAsVersion = Version.TryParse(version, out var validVersion);
            if (parsedAsVersion)
            {
                Major = validVersion.Major;
                Minor = validVersion.Minor;
                Build = validVersion.Build;
                Revision = validVersion.Revision.ToString();
            }
            else
            {
                // Fallback for a last part that Version rejects: "1.2.3.abc" and
                // "1.2.3.99999999999" both keep 1.2.3 plus the raw last part. Any string that does
                // not split into exactly four parts throws InvalidOperationException.
                var split = version.Split('.');
                var problematic = string.Join(".", split.Take(3));
                if (split.Length != 4 || !Version.TryParse(problematic, out var v))
                    throw new InvalidOperationException("This version string cannot be parsed.");

                Major = v.Major;
                Minor = v.Minor;
                Build = v.Build;
                Revision = split.Last();
            }
        }

        public int Major { get; }
        public int Minor { get; }
        public int Build { get; }
        public string Revision { get; }

        public bool IsGreaterThan(MdaVersion version)
        {
            // A negative Build, such as a two-part string produces, is left out, and a two-part
            // Version is built instead.
            var targetVersion = version.Build < 0 ? new Version(version.Major, version.Minor) : new Version(version.Major, version.Minor, version.Build);
            var currentVersion = Build < 0 ? new Version(Major, Minor) : new Version(Major, Minor, Build);

            // if number version is greater in current version, return true
            if (currentVersion > targetVersion)
                return true;

            // if number version is lower in current version, return false
            if (currentVersion < targetVersion)
                return false;

            // if version numbers are the same, check the branch revisions
            if (!int.TryParse(Revision, out var currentRevisionInteger) ||
                !int.TryParse(version.Revision, out var targetRevisionInteger))
                return string.CompareOrdinal(Revision, version.Revision) > 0;

            return currentRevisionInteger > targetRevisionInteger;
        }

        public override string ToString() => $"{Major}.{Minor}.{Build}.{Revision}";
    }
}
