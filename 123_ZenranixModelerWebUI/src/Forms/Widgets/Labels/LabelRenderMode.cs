using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Labels
{
	/// <summary>
	/// The element a label renders as: a plain label or a heading.
	/// </summary>
	public enum LabelRenderMode
	{
		Normal,
		[Description("Heading 1")] Heading1,
		[Description("Heading 2")] Heading2,
		[Description("Heading 3")] Heading3,
		[Description("Heading 4")] Heading4,
		[Description("Heading 5")] Heading5,
		[Description("Heading 6")] Heading6
	}
}
