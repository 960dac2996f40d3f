/*
 * Marks a captioned view that also exposes the rectangle its button text occupies.
 */
using Zenranix.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.ButtonBars
{
	public interface IControlBarButtonView : IViewWithCaption
	{
		System.Drawing.Rectangle ButtonTextRectangle { get; }
	}
}
