using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons {
	/// <summary>
	/// Kept so models that stored a "MobileSaveButton" still load; its properties keep the stored
	/// values.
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
