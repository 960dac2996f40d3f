/*
 * Old-style settings object whose flags and values drive the legacy checks in
 * EntityPathConfigUtil, such as IsValidEntityPath and IsValidAssociation.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    [OldStyle("")]
    public class LegacyEntityPathConfig
    {
        public bool ForbidSteps { get; set; }
        public bool RequireSteps { get; set; }
        public bool AllowAtMostOneStep { get; set; }
        public AssociationDirection AssociationDirection { get; set; }
        public PathAssociationType PathType { get; set; }
        public IEntity ExpectedEntity { get; set; }
    }
}
