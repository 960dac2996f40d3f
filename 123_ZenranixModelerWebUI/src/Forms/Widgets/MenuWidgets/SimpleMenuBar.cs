using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MenuWidgets
{
	/// <summary>
	/// A bar of the top-level items of its menu source, without sub-items, laid out horizontally
	/// or vertically.
	/// </summary>
	[ModelClass("Forms", "SimpleMenuBar", SdkName = "Pages$SimpleMenuBar")]
	public class SimpleMenuBar : MenuWidget
	{
		private readonly UndoAware<SimpleMenuBarOrientation> _orientation;

		public SimpleMenuBar(IWidgetContainer container)
			: base(container)
		{
			_orientation = new UndoAware<SimpleMenuBarOrientation>(this, SimpleMenuBarOrientation.Horizontal);
		}

		[ModelProperty("Orientation", RetentionType.Persistent, SdkName = "orientation", IsPublic = true)]
		public SimpleMenuBarOrientation Orientation
		{
			get { return _orientation.Value; }
			set { _orientation.Value = value; }
		}
	}
}
