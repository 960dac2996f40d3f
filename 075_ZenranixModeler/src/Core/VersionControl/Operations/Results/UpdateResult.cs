/*
 * Outcome of an update, given as optional new and old revisions. Either Option may be empty, so
 * callers must check it before reading a revision.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class UpdateResult
    {
        public UpdateResult(Option<Revision> newRevision, Option<Revision> oldRevision)
        {
            NewRevision = newRevision;
            OldRevision = oldRevision;
        }

        public Option<Revision> NewRevision { get; }
        public Option<Revision> OldRevision { get; }
    }
}
