/*
 * Represents the trunk line: the base gets "main", both captions read "Main line", and FullName
 * and RelativeUrl are both "trunk".
 */
namespace Zenranix.Modeler.VersionControl.Branches
{
    internal sealed class TrunkRevLine : SvnRevLine
    {
        private const string CAPTION = "Main line";

        internal TrunkRevLine()
            : base("main")
        {
        }

        public override string Caption => CAPTION;

        public override string FullName => "trunk";

        public override string ShortCaption => CAPTION;

        public override string RelativeUrl => "trunk";
    }
}
