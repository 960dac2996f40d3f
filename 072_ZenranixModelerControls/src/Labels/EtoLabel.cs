/*
 * Label variant whose Target control property is stored on the platform handler chosen by the
 * Handler attribute.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Labels
{
	[Handler(typeof (IEtoLabelHandler))]
	public class EtoLabel : Label
	{
		/// <summary>
		/// The cast throws unless the registered handler implements IEtoLabelHandler.
		/// </summary>
		private new IEtoLabelHandler Handler => (IEtoLabelHandler) base.Handler;

		public Control Target
		{
			get => Handler.Target;
			set => Handler.Target = value;
		}
		
		public new interface IEtoLabelHandler :
			Label.IHandler
			, TextControl.IHandler
			, CommonControl.IHandler
			, Control.IHandler
			, Widget.IHandler
		{
			Control Target { get; set; }
		}
	}
}
