using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.SearchBars.RangeSearchFields
{
	/// <summary>
	/// A search field of a search bar that searches for a range of values; stored models may hold
	/// one, and the data grid converter reports it by its caption.
	/// </summary>
	[ModelClass("Forms", "RangeSearchField", SdkName = "Pages$RangeSearchField")]
	public sealed class RangeSearchField : ControlBarItem
	{
		private readonly UndoAware<Text> _caption;

		private RangeSearchField(IControlBar container) : base(container)
		{
			_caption = new UndoAware<Text>(this, null);
		}

		[ModelProperty("Caption", RetentionType.Owned, SdkName = "caption", IsPublic = true)]
		public Text Caption
		{
			get { return _caption.Value; }
			set
			{
				_caption.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public override string GetHelpPageName()
		{
			return "search-bar";
		}
	}
}
