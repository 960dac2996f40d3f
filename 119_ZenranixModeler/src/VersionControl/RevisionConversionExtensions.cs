/*
 * Converts the API's revision kinds to SharpSvn revisions: a numbered one by explicit cast, head
 * to SvnRevision.Head and root to SvnRevision.Zero.
 */
using SharpSvn;

namespace Zenranix.Modeler.VersionControl
{
    public static class RevisionConversionExtensions
    {
        public static SvnRevision ToSvnRevision(this Api.Revision revision)
        {
            switch (revision)
            {
                case Api.Revision.NumRevision numRevision:
                    return (SvnRevision) numRevision.Revision;

                case Api.Revision.HeadRevision _:
                    return SvnRevision.Head;

                case Api.Revision.RootRevision _:
                    return SvnRevision.Zero;

                // Any other Revision subtype is rejected with NotSupportedException.
                default:
                    throw new System.NotSupportedException("Unsupported Revision type");
            }
        }
    }
}
