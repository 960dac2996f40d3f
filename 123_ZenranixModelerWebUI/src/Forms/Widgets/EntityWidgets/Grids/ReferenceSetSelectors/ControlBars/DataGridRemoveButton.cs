/*
 * Button of a reference set selector whose grid function is RemoveSelection. It is the one button
 * here that works on the grid's selected rows, and it sets up its caption either from init or for
 * a single language.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars
{
	/// <summary>
	/// The reference set selector's button that removes the selected objects from the reference set.
	/// </summary>
	[ModelClass("Forms", "DataGridRemoveButton", SdkName = "Pages$DataGridRemoveButton")]
	public sealed class DataGridRemoveButton : GridControlBarButton
	{
		private DataGridRemoveButton(IControlBar container) : base(container)
		{
		}

		/// <summary>
		/// init false leaves the caption as the base creates it.
		/// </summary>
		public DataGridRemoveButton(GridControlBar container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Remove", "Verwijderen"));
		}

		/// <summary>
		/// Always runs, and writes "Remove" only for languageCode.
		/// </summary>
		public DataGridRemoveButton(GridControlBar container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => Caption.Set(languageCode, "Remove"));
		}

		protected override string GridFunction => "RemoveSelection";

		/// <summary>
		/// True, unlike the other grid buttons here, because removal works on the selected objects.
		/// </summary>
		protected override bool ButtonOperatesOnSelection() => true;

		public override string GetNamePrefix() => "removeButton";

		public override string GetHelpPageName() => "remove-button";
	}
}
