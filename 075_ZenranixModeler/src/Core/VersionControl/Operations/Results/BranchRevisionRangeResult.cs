/*
 * Immutable pair of start and end revisions describing a branch's revision range. The constructor
 * does not check their order.
 */
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class BranchRevisionRangeResult
    {
        public BranchRevisionRangeResult(Revision startRevision, Revision endRevision)
        {
            StartRevision = startRevision;
            EndRevision = endRevision;
        }

        public Revision StartRevision { get; }
        public Revision EndRevision { get; }
    }
}
