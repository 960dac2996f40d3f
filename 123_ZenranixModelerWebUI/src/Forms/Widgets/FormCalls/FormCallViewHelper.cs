using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
	/// <summary>
	/// Drawing shared by the views that show content of another form or repeat content they do
	/// not own (a snippet or layout call, the extra columns of a template grid): that content is
	/// painted and then washed over with a translucent overlay, so it reads as not editable here.
	/// </summary>
	internal class FormCallViewHelper
	{
		public static readonly Brush OVERLAY_BRUSH = new SolidBrush(Color.FromArgb(128, Color.White));
	}
}
