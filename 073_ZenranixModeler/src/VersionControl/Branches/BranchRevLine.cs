/*
 * Revision line under the branches folder. Captions show the plain name and FullName keeps it
 * unescaped, while RelativeUrl escapes it, so a name "a b" gives RelativeUrl branches/a%20b and
 * FullName branches/a b.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// A noncommittable branch
    /// </summary>
    public sealed class BranchRevLine : RevLine
    {
        internal const string FOLDER_NAME = "branches";

        /// <inheritdoc />
        public override string Caption => $@"Branch line '{Name}'";

        /// <inheritdoc />
        public override string FullName => $@"{FOLDER_NAME}/{Name}";

        /// <inheritdoc />
        public override string ShortCaption => Name;

        /// <inheritdoc />
        public override string RelativeUrl => $"{FOLDER_NAME}/{Uri.EscapeDataString(Name)}";

        public BranchRevLine(string name)
            : base(name)
        {
        }
        public BranchRevLine(string name, DateTime lastUpdated)
            : base(name)
        {
            LastChanged = lastUpdated;
        }
    }
}
