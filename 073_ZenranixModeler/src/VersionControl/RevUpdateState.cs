/*
 * Adds the revision passed to SetRevision, which this override stores, plus optional old and new
 * revisions that callers set directly.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    public class RevUpdateState : RevCheckConflictState
    {
        public RevUpdateState(IProject project) : base(project)
        { 
        }
        
        public Revision Revision { get; private set; }
        
        public Option<Revision> OldRevision { get; set; }
        public Option<Revision> NewRevision { get; set; }

        public override void SetRevision(Revision revision)
        {
            Revision = revision;
        }
    }
}
