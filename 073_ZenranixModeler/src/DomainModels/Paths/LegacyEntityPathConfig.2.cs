/*
 * Settings read by EntityPathConfigUtil.IsValidEntityPath and IsValidAssociation, where each
 * property switches on or parameterises one rule.
 */
using Zenranix.Common;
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
