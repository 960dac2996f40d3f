using System;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons {
	/// <summary>
	/// Kept so "MobileBackButton" models still load.
	/// </summary>
	[Obsolete]
	[ModelClass("Forms", "MobileBackButton")]
	public class OldBackButton : Button {
		public OldBackButton(IWidgetContainer container)
			: base(container) {
		}
	}
}
