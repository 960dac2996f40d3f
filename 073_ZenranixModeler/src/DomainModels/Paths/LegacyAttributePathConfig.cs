/*
 * Settable bag of path rules that AttributePathConfigFromLegacy turns into entity path rules. Null
 * AllowedTypes lets any attribute type through.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.DomainModels.Paths
{
	[Utility.OldStyle("")]
	public class LegacyAttributePathConfig
	{
		public PathAssociationType PathType { get; set; }

		public bool ForbidSteps { get; set; }

		public bool RequireSteps { get; set; }

		public bool AllowAtMostOneStep { get; set; }

		public IEnumerable<Type> AllowedTypes { get; set; }
	}
}
