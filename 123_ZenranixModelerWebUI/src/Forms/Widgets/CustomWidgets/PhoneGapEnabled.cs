/*
 * Three-way setting for PhoneGap use: yes, no, or both.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
	internal enum PhoneGapEnabled
	{
		Yes,
		[UsedImplicitly]
		No,
		Both
	}
}
