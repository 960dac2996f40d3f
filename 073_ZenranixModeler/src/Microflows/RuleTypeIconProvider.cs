/*
 * Registers the icons shown for the Rule type as a service: an Eto image in the current mapping
 * and a System.Drawing image in the legacy mapping, each keyed by typeof(Rule).
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	internal class RuleTypeIconProvider : TypeIconProvider
	{
		protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>
		{
			{
				typeof(Rule),
				EtoIcons.Rule
			}
		};

		protected override Dictionary<Type, System.Drawing.Image> LegacyIconMapping { get; } = new Dictionary<Type, System.Drawing.Image>
		{
			{
				typeof(Rule),
				Icons.Rule
			}
		};
	}
}
