/*
 * Three-way answer for generating contents: yes, no, or ask.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	public enum GenerateContentsEnum
	{
		Yes,
		No,
		Ask
	}
}
