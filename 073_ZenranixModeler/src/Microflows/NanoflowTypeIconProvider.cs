/*
 * Icon provider service mapping the Nanoflow type both to its Eto icon and to its System.Drawing
 * icon.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Service]
	class NanoflowTypeIconProvider: TypeIconProvider
	{
		protected override Dictionary<Type, Eto.Drawing.Image> IconMapping { get; } = new Dictionary<Type, Eto.Drawing.Image>
		{
			{typeof(Nanoflow), EtoIcons.Nanoflow},
		};

		protected override Dictionary<Type, Image> LegacyIconMapping { get; } = new Dictionary<Type, Image>
		{
			{typeof(Nanoflow), Icons.Nanoflow},
		};
	}
}
