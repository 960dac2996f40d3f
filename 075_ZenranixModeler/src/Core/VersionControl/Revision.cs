/*
 * Models a revision as one of four internal subtypes, built through Num and Hash or taken from the
 * shared Head and Root instances. ToString and ToDisplayString give text for each kind. The AsNum
 * extension turns a revision back into a number, but only for the kinds where a number exists.
 */
using System;
using System.Globalization;

namespace Zenranix.Modeler.Core.VersionControl
{
    public abstract class Revision
    {
        public static Revision Num(long revision)
        {
            return new NumRevision(revision);
        }

        public static Revision Hash(string hash)
        {
            return new HashRevision(hash);
        }

        /// <summary>
        /// Represent a revision that hasn't been committed to the repository yet
        /// </summary>
        public static Revision Head { get; } = new HeadRevision();

        /// <summary>
        /// Represent the very first revision in history (not necessarily "HEAD" or "Working Copy")
        /// </summary>
        public static Revision Root { get; } = new RootRevision();

        internal class HeadRevision : Revision { }

        internal class RootRevision : Revision { }

        /// <summary>
        /// Keeps the full hash text. ToDisplayString shortens it to the first eight characters, so
        /// a hash shorter than eight characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        internal class HashRevision : Revision
        {
            public HashRevision(string hash)
            {
                this.Hash = hash;
            }

            public string Hash { get; }

            public override string ToString()
            {
                return this.Hash;
            }

            public override string ToDisplayString()
            {
                return this.Hash.Substring(0, 8);
            }
        }

        internal class NumRevision : Revision
        {
            public NumRevision(long revision)
            {
                this.Revision = revision;
            }

            public long Revision { get; }

            /// <summary>
            /// Invariant culture keeps the text independent of the user's regional settings, so
            /// revision 1234 always gives "1234".
            /// </summary>
            public override string ToString()
            {
                return this.Revision.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Head and Root override neither this nor ToString, so they fall back to object.ToString,
        /// which yields the type name.
        /// </summary>
        public virtual string ToDisplayString()
        {
            return this.ToString();
        }
    }

    public static class RevisionExtensions
    {
        [Obsolete("Does not fit with Git")]
        public static long AsNum(this Revision revision)
        {
            // Root maps to 0 and a numeric revision to its stored number. Head and hash revisions
            // reach the default branch and throw NotSupportedException.
            switch (revision)
            {
                case Revision.NumRevision rev:
                    return rev.Revision;
                case Revision.RootRevision _:
                    return 0;
                default:
                    throw new NotSupportedException($"Unsupported {nameof(Revision)} type");
            }
        }
    }
}
