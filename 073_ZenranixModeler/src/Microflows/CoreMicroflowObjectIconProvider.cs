/*
 * Supplies icon tables for four microflow object types: exclusive split, exclusive merge,
 * inheritance split and looped activity. One dictionary maps each type to an Eto image. The other
 * maps each type to a legacy function that returns a System.Drawing image for a requested
 * IconSize. Both are exposed as overrides of MultiScaleIconProvider's properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	public class CoreMicroflowObjectIconProvider : MultiScaleIconProvider
	{
		protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>() {
			{ typeof(ExclusiveSplit), EtoIcons.Decision },
			{ typeof(ExclusiveMerge), EtoIcons.DecisionMerge },
			{ typeof(InheritanceSplit), EtoIcons.DecisionObjectType },
			{ typeof(LoopedActivity), EtoIcons.LoopedActivity },
		};

		protected override Dictionary<Type, Func<IconSize, Image>> LegacyIconWithSizeMapping { get; } = new Dictionary<Type, Func<IconSize, Image>>() {
			{ typeof(ExclusiveSplit), Icons.DecisionWithSize },
			{ typeof(ExclusiveMerge), Icons.DecisionMergeWithSize },
			{ typeof(InheritanceSplit), Icons.DecisionObjectTypeWithSize },
			{ typeof(LoopedActivity), Icons.LoopedActivityWithSize }
		};
	}
}
