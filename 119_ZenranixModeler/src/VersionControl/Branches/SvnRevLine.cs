/*
 * Base for the Subversion branch lines. It stores the display name and leaves every path and
 * caption form to the subclasses. Two lines are equal only when they have the same runtime type
 * and the same Name, and the == and != operators follow the same rule.
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("RevLine {Caption}")]
    public abstract class SvnRevLine : IRevLine
    {
        protected SvnRevLine(string name)
        {
            this.Name = name;
        }

        public abstract string FullName { get; }

        public abstract string RelativeUrl { get; }

        public abstract string Caption { get; }

        public abstract string ShortCaption { get; }

        public abstract string WebSafeName { get; }

        public string Name { get; }

        public static bool operator ==(SvnRevLine a, SvnRevLine b)
        {
            // Calls the static object.Equals, which handles null on either side before reaching
            // the virtual Equals below.
            return Equals(a, b);
        }

        public static bool operator !=(SvnRevLine a, SvnRevLine b)
        {
            return !(a == b);
        }

        private bool Equals(IRevLine other)
        {
            return string.Equals(this.Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Here obj is typed object, so this is a reference check, not the overloaded ==.
            if (this == obj)
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((IRevLine)obj);
        }

        public override int GetHashCode()
        {
            // Mixing in the runtime type fits the type check in Equals and spreads the hashes of
            // different kinds that share one name.
            return (GetType().GetHashCode() * 397) ^ this.Name.GetHashCode();
        }
    }
}
