/*
 * Defines the data view close button and its properties form. The button carries no action of its
 * own. Its check reports an error when it sits in an editable context. It converts to a regular
 * BackButton that receives the shared button properties.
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
using System.ComponentModel;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewCloseButton"), UIName("Close button")]
	public class DataViewCloseButton : DataViewControlBarButton
	{
		public DataViewCloseButton(DataViewControlBar container, bool init) : base(container, "Close", "Sluiten", init)
		{
		}

		[StorageConstructor]
		public new static IStorageObject Construct(IStorageObject container)
		{
			return new DataViewCloseButton((DataViewControlBar)container, false);
		}

		public override string GetNamePrefix()
		{
			return "closeButton";
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);

			// A close button is only valid on the control bar of a data view that is not editable.
			// The error is attached to this button.
			if (this.IsInEditableContext())
			{
				problems.LegacyAddError("Close buttons can only be placed on the control bar of a data view that is not editable.").At(this);
			}
		}

		public override string GetHelpPageName()
		{
			return "Data+View+Close+Button";
		}

		/// <summary>
		/// Creates a BackButton in the data view, passing false as the second argument, and copies
		/// the shared properties. Close-button status is not part of CopyCommonProperties, so it
		/// does not carry over.
		/// </summary>
		public override Button ToNormalButton()
		{
			var button = new BackButton(UIContainer, false);
			CopyCommonProperties(button);
			return button;
		}
	}

	/// <summary>
	/// Close buttons use the shared control bar button form unchanged.
	/// </summary>
	internal class DataViewCloseButtonForm : DataViewControlBarButtonForm<DataViewCloseButton>
	{
		public DataViewCloseButtonForm(DataViewCloseButtonView view) : base(view) { }
	}
}
