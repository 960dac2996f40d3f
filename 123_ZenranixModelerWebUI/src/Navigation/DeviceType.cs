/*
 * Target device kinds; Desktop carries the label "Responsive" through its Description.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Navigation
{
	public enum DeviceType
	{
		[Description("Responsive")] Desktop,
		Tablet,
		Phone
	}
}
