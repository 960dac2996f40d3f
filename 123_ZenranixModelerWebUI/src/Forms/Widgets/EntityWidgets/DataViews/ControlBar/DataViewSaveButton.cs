/*
 * Defines the data view save button and its properties form. Beyond the shared base, the button
 * adds only a help page, a name prefix, and conversion into a regular SaveButton in the data view.
 * The form reuses the shared control bar button form, which adds the tab index and close-button
 * controls.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.BackButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.CancelButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.SaveButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewSaveButton"), UIName("Save button")]
	public class DataViewSaveButton : DataViewControlBarButton
	{
		public DataViewSaveButton(DataViewControlBar container, bool init) : base(container, "Save", "Opslaan", init)
		{
		}

		[StorageConstructor]
		public new static IStorageObject Construct(IStorageObject container)
		{
			return new DataViewSaveButton((DataViewControlBar)container, false);
		}

		public override string GetHelpPageName()
		{
			return "Data+View+Save+Button";
		}

		/// <summary>
		/// Creates a SaveButton in the data view, passing false as the second argument, and copies
		/// the shared properties. Tab index and conditional visibility carry over; close-button
		/// status does not.
		/// </summary>
		public override Button ToNormalButton()
		{
			var button = new SaveButton(UIContainer, false);
			CopyCommonProperties(button);
			return button;
		}

		public override string GetNamePrefix()
		{
			return "saveButton";
		}
	}

	/// <summary>
	/// Save buttons use the shared control bar button form unchanged.
	/// </summary>
	internal class DataViewSaveButtonForm : DataViewControlBarButtonForm<DataViewSaveButton>
	{
		public DataViewSaveButtonForm(DataViewSaveButtonView view) : base(view) { }
	}
}
