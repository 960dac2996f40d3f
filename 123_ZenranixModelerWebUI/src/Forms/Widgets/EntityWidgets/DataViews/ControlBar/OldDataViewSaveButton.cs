/*
 * Save button of the data view control bar, stored as Forms DataViewSaveButton; it adds one stored
 * boolean, SyncAutomatically, with instance retention, to the shared button base.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewSaveButton")]
	[Obsolete]
	public class OldDataViewSaveButton : OldDataViewControlBarButton
	{
		public OldDataViewSaveButton(IControlBar container) : base(container)
		{
		}

		[ModelProperty("SyncAutomatically", RetentionType.Instance)]
		public bool SyncAutomatically { get; set; }
	}
}
