/*
 * Supplies microflow icons for both drawing libraries, using a microflow's custom icon when set
 * and the standard microflow icon otherwise.
 */
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Eto.Drawing;

namespace Zenranix.Modeler.Microflows
{
		[Service]
		internal class MicroflowIconProvider : Modeler.ObjectIconProvider<Microflow>
		{
			public override Image GetIcon(Microflow microflow)
			{
				return microflow.CustomEtoIcon ?? EtoIcons.Microflow;
			}

			public override System.Drawing.Image GetLegacyIcon(Microflow microflow)
			{
				return microflow.CustomIcon ?? Icons.Microflow;
			}
		}
}
