/*
 * EtoLabel with text trimming and a margin, both stored on the platform handler rather than in the
 * control.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Labels
{
	[Handler(typeof (ITrimmingLabelHandler))]
	public class TrimmingLabel : EtoLabel
	{
		private new ITrimmingLabelHandler Handler => (ITrimmingLabelHandler) base.Handler;

		public TextTrimming TextTrimming
		{
			get => Handler.TextTrimming;
			set => Handler.TextTrimming = value;
		}

		public Padding Margin
		{
			get => Handler.Margin;
			set => Handler.Margin = value;
		}

		/// <summary>
		/// This interface does not extend IEtoLabelHandler, yet the inherited Target property still
		/// casts to it, so a handler needs both interfaces to serve all properties.
		/// </summary>
		public new interface ITrimmingLabelHandler :
			Label.IHandler
			, TextControl.IHandler
			, CommonControl.IHandler
			, Control.IHandler
			, Widget.IHandler
		{
			TextTrimming TextTrimming { get; set; }
			Padding Margin { get; set; }
		}
	}
}
