/*
 * Close button of the data view control bar, stored as Forms DataViewCloseButton, with no state or
 * behavior beyond the shared control bar button base.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewCloseButton")]
	[UsedImplicitlyAttribute]
	[Obsolete]
	public class OldDataViewCloseButton : OldDataViewControlBarButton
	{
		public OldDataViewCloseButton(IControlBar container) : base(container)
		{
		}
	}
}
