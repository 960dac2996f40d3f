/*
 * Extends the Eto expander with header and content background colors, which are held by a platform
 * handler registered through the Handler attribute. A mouse release over the control toggles its
 * expansion.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Expander
{
	[Eto.Handler(typeof(IFlatExpanderHandler))]
	public class FlatExpander : Eto.Forms.Expander
	{
		public FlatExpander() : base()
		{
			// Flips Expanded on each mouse-up the control raises, whichever button was used.
			this.MouseUp += (s, args) => Expanded = !Expanded;
		}

		private new IFlatExpanderHandler Handler => (IFlatExpanderHandler)base.Handler;
		public Color HeaderBackgroundColor { get => Handler.HeaderBackgroundColor;	set => Handler.HeaderBackgroundColor = value; }
		public Color ContentBackgroundColor { get => Handler.ContentBackgroundColor; set => Handler.ContentBackgroundColor = value; }

		public interface IFlatExpanderHandler : Eto.Forms.Expander.IHandler
		{
			Color HeaderBackgroundColor { get; set; }
			Color ContentBackgroundColor { get; set; }
		}
	}
}
