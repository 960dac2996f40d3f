using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	/// <summary>
	/// What FormsDraw draws on a button in the page editor: its caption, the image left of it, and
	/// whether it is shown as editable.
	/// </summary>
	public class ButtonConfig
	{
		public string Text { get; set; } = "";

		public Image LeftImage { get; set; }

		public EditableEnum Editable { get; set; } = EditableEnum.Always;
	}
}
