/*
 * Abstract tree grid view whose platform handler must implement the nested interface, letting
 * subclasses read the client area width through the protected ClientWidth property.
 */
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
	[Handler(typeof(ITreeGridViewBaseHandler))]
	public abstract class TreeGridViewBase : TreeGridView
	{
		public interface ITreeGridViewBaseHandler : Control.IHandler, Widget.IHandler
		{
			double ClientWidth { get; }
		}

		private new ITreeGridViewBaseHandler Handler => (ITreeGridViewBaseHandler) base.Handler;

		protected TreeGridViewBase()
		{
			Activated += (s, e) => { };
		}

		protected double ClientWidth => Handler.ClientWidth;
	}
}
