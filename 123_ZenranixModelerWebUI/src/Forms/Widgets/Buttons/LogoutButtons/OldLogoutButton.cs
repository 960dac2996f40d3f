using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.LogoutButtons {
	/// <summary>
	/// Kept for the button conversion; a stored "MobileLogoutButton" loads as LogoutButton. It has
	/// no properties of its own.
	/// </summary>
	[Obsolete]
	[UsedImplicitlyAttribute]
	[ModelClass("Forms", "MobileLogoutButton")]
	public class OldLogoutButton : Button {
		public OldLogoutButton(IWidgetContainer container)
			: base(container) {
		}
	}
}
