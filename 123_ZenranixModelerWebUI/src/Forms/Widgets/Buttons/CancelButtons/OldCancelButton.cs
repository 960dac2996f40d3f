using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons {
	/// <summary>
	/// Kept for the button conversion; a stored "MobileCancelButton" loads as CancelButton.
	/// </summary>
	[System.Obsolete, ModelClass("Forms", "MobileCancelButton")]
	public class OldCancelButton : Button {
		public OldCancelButton(IWidgetContainer container)
			: base(container) {
		}

		[ModelProperty("ClosePage", RetentionType.Project)]
		public bool OldClosePage { get; set; }
	}
}
