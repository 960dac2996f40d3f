/*
 * Models a revision as one of four subclasses: the shared Head and Root markers, a numeric
 * revision or a hash revision. Callers create values through Num, Hash, Head and Root and tell
 * them apart with type tests. ToDisplayString falls back to ToString, and only the hash form
 * shortens it.
 */
using System.Collections.Concurrent;
using System.Globalization;

namespace Zenranix.Modeler.VersionControl.Api
{
    public abstract class Revision
    {
        public const int HASH_MAX_DISPLAY_LENGTH = 8;

        public class HeadRevision : Revision
        {
        }

        public class RootRevision : Revision
        {
        }

        public class NumRevision : Revision
        {
            public long Revision { get; }

            public NumRevision( long revision )
            {
                Revision = revision;
            }

            public override string ToString()
            {
                // Invariant culture keeps the digits free of culture-specific formatting, so the
                // text stays stable for comparison and parsing.
                return Revision.ToString( CultureInfo.InvariantCulture );
            }
        }

        public class HashRevision : Revision
        {
            public string Hash { get; }

            public HashRevision( string hash )
            {
                Hash = hash;
            }

            public override string ToString()
            {
                return Hash;
            }

            public override string ToDisplayString()
            {
                // Display text keeps the first eight characters, while ToString still returns the
                // full hash.
                return Hash.Short( HASH_MAX_DISPLAY_LENGTH );
            }
        }

        /// <summary>
        /// Head and Root are single shared instances, but Num and Hash create a new object on every
        /// call. These classes do not override Equals, so equal numbers or hashes are not
        /// reference-equal.
        /// </summary>
        public static Revision Head { get; } = new HeadRevision();

        public static Revision Root { get; } = new RootRevision();

        public virtual string ToDisplayString()
        {
            return ToString();
        }

        /// <summary>
        /// Creates numeric revision
        /// </summary>
        public static Revision Num( long revision ) => new NumRevision( revision );

        /// <summary>
        /// Create hash revision. Hash value must be unique across repository.
        /// </summary>
        public static Revision Hash( string hash ) => new HashRevision( hash );
    }
}
