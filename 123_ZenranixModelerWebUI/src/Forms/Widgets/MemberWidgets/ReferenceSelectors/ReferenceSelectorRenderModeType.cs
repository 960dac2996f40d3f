/*
 * Reference selector rendering: Form, labeled "Page", or DropDown, labeled "Drop-down".
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors
{
	public enum ReferenceSelectorRenderModeType
	{
		[Description("Page")] Form,
		[Description("Drop-down")] DropDown
	}
}
