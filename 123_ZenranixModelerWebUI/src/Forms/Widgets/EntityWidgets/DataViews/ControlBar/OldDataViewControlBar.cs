/*
 * Control bar owned by a DataView, adding a stored close button entry to the generic control bar.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewControlBar")]
	public class OldDataViewControlBar : ControlBar<DataView>
	{
		public OldDataViewControlBar(DataView container) : base(container)
		{
		}

		/// <summary>
		/// Stored with StorageType.Pointer, so it is saved as a reference to a control bar item
		/// rather than as a nested object.
		/// </summary>
		[ModelProperty("CloseButtonPointer", RetentionType.Container, StorageType = StorageType.Pointer)]
		public ControlBarItem CloseButton { get; set; }
	}
}
