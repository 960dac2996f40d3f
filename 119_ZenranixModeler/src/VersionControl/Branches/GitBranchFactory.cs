/*
 * Builds the Git branch-line objects. Create returns a GitMainLine when the caller marks the
 * branch as main, and a plain GitRevLine otherwise. MainLineInstance is one shared GitMainLine
 * named "main". Both types take every name form, full and web-safe, straight from the branch name,
 * and differ only in their captions. Two lines are equal when their names match, and GitRevLine
 * also requires the same runtime type.
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    internal static class GitBranchFactory
    {
        internal static IRevLine Create(string friendlyName, bool isMainLine)
        {
            if (isMainLine)
            {
                return new GitMainLine(friendlyName);
            }

            return new GitRevLine(friendlyName);
        }

        internal static GitRevLine MainLineInstance { get; } = new GitMainLine("main");
    }

    internal class GitMainLine : GitRevLine
    {
        const string CAPTION = "Main line";

        public GitMainLine(string name)
            : base(name)
        {
        }

        /// <summary>
        /// For a line named "main" this gives "Main line ('main')"; ShortCaption below returns the
        /// same text.
        /// </summary>
        public override string Caption => $"{CAPTION} ('{this.Name}')";

        public override string ShortCaption => $"{CAPTION} ('{this.Name}')";

        #region Equality overrides

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            GitRevLine item = obj as GitRevLine;
            // The call binds to the protected Equals(GitRevLine), so here any GitRevLine with the
            // same name counts as equal, with no type check.
            return item != null && this.Equals(item);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }

    internal class GitRevLine : IRevLine
    {
        public GitRevLine(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public virtual string Caption => $"Branch line '{Name}'";

        public string FullName => Name;

        public virtual string ShortCaption => Name;

        public string WebSafeName => this.Name;

        public override bool Equals(object other)
        {
            if (other is null) return false;
            if (this == other) return true;
           
            // Because of the exact type match, a GitRevLine never equals a line of another runtime
            // type, even when the names are the same.
            return other.GetType() == this.GetType() && Equals((GitRevLine)other);
        }

        protected bool Equals(GitRevLine other)
        {
            return this.Name == other.Name;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0, which agrees with Equals, where two null names compare
            // equal.
            if (this.Name is null) return 0;
            return this.Name.GetHashCode();
        }
    }
}
