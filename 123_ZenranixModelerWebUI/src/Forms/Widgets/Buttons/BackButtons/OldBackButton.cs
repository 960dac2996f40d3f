using System;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons {
	/// <summary>
	/// Kept for the button conversion; a stored "MobileBackButton" loads as BackButton.
	/// </summary>
	[Obsolete]
	[ModelClass("Forms", "MobileBackButton")]
	public class OldBackButton : Button {
		public OldBackButton(IWidgetContainer container)
			: base(container) {
		}
	}
}
