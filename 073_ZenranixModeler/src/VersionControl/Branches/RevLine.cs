/*
 * Base for the revision line kinds. It holds the name and last-changed date and leaves the path
 * and caption properties to subclasses. Equality means the same runtime type and the same name, so
 * the path properties take no part in it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl.Branches
{
    [DebuggerDisplay("RevLine {Caption}")]
    public abstract class RevLine : IRevLine
    {
        /// <inheritdoc />
        public string Name { get; }

        /// <summary>
        /// Gets the date of the last sync'ed change made on this line
        /// </summary>
        public DateTime LastChanged { get; set; }

        public abstract string FullName { get; }
        public abstract string RelativeUrl { get; }
        public abstract string Caption { get; }
        public abstract string ShortCaption { get; }

        /// <summary>
        /// The line's name as it may stand in a URL: its relative URL.
        /// </summary>
        public virtual string WebSafeName => RelativeUrl;

        protected RevLine(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Static object.Equals handles nulls: two nulls are equal, a single null is not, and
        /// otherwise the overridden Equals below runs.
        /// </summary>
        public static bool operator ==(RevLine a, RevLine b)
        {
            return Equals(a, b);
        }

        public static bool operator !=(RevLine a, RevLine b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Compares names only; the public Equals has already checked that the types match.
        /// </summary>
        private bool Equals(IRevLine other)
        {
            return string.Equals(Name, other.Name);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a BranchRevLine and a
            // MergeWorkingCopyRevLine with the same name are not equal.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((IRevLine)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines the runtime type and the name, the same two things Equals compares, so
            // equal lines hash alike.
            return (GetType().GetHashCode() * 397) ^ Name.GetHashCode();
        }

        /// <summary>
        /// Branch and trunk lines get their own icons; merge and custom lines fall back to the
        /// generic icon.
        /// </summary>
        public Image GetIcon()
        {
            if (this is BranchRevLine)
            {
                return Icons.RevBranch;
            }

            if (this is TrunkRevLine)
            {
                return Icons.RevTrunk;
            }

            return Icons.GenericObject;
        }
    }
}
