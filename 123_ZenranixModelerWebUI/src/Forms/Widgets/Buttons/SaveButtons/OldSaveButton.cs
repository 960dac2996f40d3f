using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons {
	/// <summary>
	/// Kept for the button conversion; a stored "MobileSaveButton" loads as SaveButton, the current
	/// class of that name.
	/// </summary>
	[System.Obsolete, ModelClass("Forms", "MobileSaveButton")]
	internal class OldSaveButton : Button {
		public OldSaveButton(IWidgetContainer container)
			: base(container) {
		}

		[ModelProperty("SyncAutomatically", RetentionType.Project)]
		public bool OldSyncAutomatically { get; set; }

		[ModelProperty("ClosePage", RetentionType.Project)]
		public bool OldClosePage { get; set; }
	}
}
