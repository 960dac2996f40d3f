/*
 * Revision line for the trunk folder, shared as a single instance because the constructor is
 * private. Its Name is "main", FullName and RelativeUrl are "trunk", and both captions read "Main
 * line".
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    public sealed class TrunkRevLine : RevLine
    {
        private const string CAPTION = "Main line";
        internal const string FOLDER_NAME = "trunk";

        private TrunkRevLine() : base("main")
        {
        }

        public static IRevLine Instance { get; } = new TrunkRevLine();

        /// <inheritdoc />
        public override string Caption => CAPTION;

        public override string FullName => FOLDER_NAME;

        /// <inheritdoc />
        public override string ShortCaption => CAPTION;

        /// <inheritdoc />
        public override string RelativeUrl => FOLDER_NAME;
    }
}
