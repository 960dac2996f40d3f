using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// View of a simple menu bar: the captions of its items, laid out as its orientation says.
	/// </summary>
	public class SimpleMenuBarView : MenuWidgetView<SimpleMenuBar>
	{
		public SimpleMenuBarView(IFormsContainerView container, SimpleMenuBar widget)
			: base(container, widget)
		{
		}

		protected override bool IsVertical => Element.Orientation == SimpleMenuBarOrientation.Vertical;

		protected override string EmptyCaption => "Simple menu bar";
	}
}
