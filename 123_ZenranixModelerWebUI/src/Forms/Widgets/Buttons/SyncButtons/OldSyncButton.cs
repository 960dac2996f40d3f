using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons
{
	/// <summary>
	/// Kept for the button conversion; a stored "SyncButton" loads as SyncButton. It adds nothing
	/// to Button.
	/// </summary>
	[Obsolete]
	[UsedImplicitly]
	[ModelClass("Forms", "SyncButton")]
	public class OldSyncButton : Button
	{
		public OldSyncButton(Elements.IWidgetContainer container) : base(container)
		{
		}
	}
}
