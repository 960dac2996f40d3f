using System;

namespace Zenranix.Modeler.VersionControl.Branches
{
    /// <summary>
    /// Revision line under the mergebranches folder. Both captions show the escaped RelativeUrl, so
    /// a name "a b" displays as mergebranches/a%20b, while FullName keeps the unescaped name.
    /// </summary>
    public class MergeWorkingCopyRevLine : RevLine
    {
        public const string FOLDER_NAME = "mergebranches";

        /// <inheritdoc />
        public override string Caption => RelativeUrl;
        public override string FullName => $"{FOLDER_NAME}/{Name}";

        /// <inheritdoc />
        public override string ShortCaption => RelativeUrl;

        /// <inheritdoc />
        public override string RelativeUrl => $"{FOLDER_NAME}/{Uri.EscapeDataString(Name)}";

        public MergeWorkingCopyRevLine(string name) : base(name)
        {
        }
    }
}
