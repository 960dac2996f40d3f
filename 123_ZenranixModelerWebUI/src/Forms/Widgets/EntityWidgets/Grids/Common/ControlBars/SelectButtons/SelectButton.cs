using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons
{
	/// <summary>
	/// The button of a select page's grid that hands the selected objects back to the widget that opened the page.
	/// </summary>
	[ModelClass("Forms", "SelectButton", SdkName = "Pages$SelectButton")]
	public sealed class SelectButton : GridControlBarButton
	{
		private SelectButton(IControlBar container) : base(container)
		{
		}

		public SelectButton(GridControlBar container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Select", "Selecteren"));
		}

		public SelectButton(GridControlBar container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => Caption.Set(languageCode, "Select"));
		}

		protected override string GridFunction => "Select";

		protected override bool ButtonOperatesOnSelection() => true;

		public override string GetNamePrefix() => "selectButton";

		public override string GetHelpPageName() => "select-button";
	}
}
