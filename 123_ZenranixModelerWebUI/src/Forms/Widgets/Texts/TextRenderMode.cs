/*
 * Text render element: Text, Paragraph, or H1 to H6 labeled "Heading 1" to "Heading 6"; Text is
 * the default.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
	public enum TextRenderMode
	{
		Text,
		Paragraph,
		[Description("Heading 1")] H1,
		[Description("Heading 2")] H2,
		[Description("Heading 3")] H3,
		[Description("Heading 4")] H4,
		[Description("Heading 5")] H5,
		[Description("Heading 6")] H6
	}
}
