using System;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SyncButtons
{
	/// <summary>
	/// Kept only so documents that still hold the "SyncButton" model class can be loaded; it adds
	/// nothing to Button.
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
