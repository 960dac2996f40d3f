/*
 * Represents a four-part version whose last part is a revision, either numeric or a hash, parsed
 * from a dotted string or built from parts. IsGreaterThan compares major, minor and build as a
 * System.Version first and only then falls back to the revision. ToString writes the version back
 * with a shortened hash.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Api
{
    public class MdaVersion
    {
        public MdaVersion( int major, int minor, int build, Revision revision )
        {
            Major = major;
            Minor = minor;
            Build = build;
            Revision = revision;
        }

        public MdaVersion( string version )
        {
            // First try to parse as normal version (with "." separator, such as "1.1.1.1")
            if ( Version.TryParse( version, out Version parsedVersion ) )
            {
                Major = parsedVersion.Major;
                Minor = parsedVersion.Minor;
                Build = parsedVersion.Build;
                Revision = VersionControl.Api.Revision.Num( parsedVersion.Revision );
            }
            else
            {
                // Next try to parse as a version with a hash as last part (such as: 1.2.3.abcde1234)
                string[] tokens = version.Split( '.' );
                string majorMinorBuildVersion = string.Join( ".", tokens.Take( 3 ) );

                // Exactly four tokens are required, so "1.2.3.abc.def" and "1.2.abc" both throw.
                if ( tokens.Length == 4 && Version.TryParse( majorMinorBuildVersion, out Version majorMinorBuild ) )
                {
                    Major = majorMinorBuild.Major;
                    Minor = majorMinorBuild.Minor;
                    Build = majorMinorBuild.Build;
                    Revision = VersionControl.Api.Revision.Hash( tokens.Last() );
                }
                else
                {
                    throw new InvalidOperationException( "This version string cannot be parsed." );
                }
            }
        }

        public int Major { get; }

        public int Minor { get; }

        public int Build { get; }

        public Revision Revision { get; }

        public bool IsGreaterThan( MdaVersion version )
        {
            // A Build of -1, which comes from a two-part string, is left out because the Version
            // constructor rejects negative components.
            Version otherVersion = version.Build < 0 ? new Version( version.Major, version.Minor ) : new Version( version.Major, version.Minor, version.Build );
            Version currentVersion = Build < 0 ? new Version( Major, Minor ) : new Version( Major, Minor, Build );

            if ( currentVersion > otherVersion )
            {
                return true;
            }

            if ( currentVersion < otherVersion )
            {
                return false;
            }

            // Versions are the same, continue with revision comparison.
            if ( Revision is Revision.NumRevision current && version.Revision is Revision.NumRevision other )
            {
                return current.Revision > other.Revision;
            }

            // Any other mix compares the full revision text ordinally, by character codes.
            return string.CompareOrdinal( Revision.ToString(), version.Revision.ToString() ) > 0;
        }

        public override string ToString()
        {
            // Hash revisions are shortened to eight characters here, so this text may not parse
            // back to an equal revision.
            return $"{Major}.{Minor}.{Build}.{Revision.ToDisplayString()}";
        }
    }
}
