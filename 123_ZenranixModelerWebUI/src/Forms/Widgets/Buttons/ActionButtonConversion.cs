/*
 * Moves the old on-click microflow settings of action buttons into an action object. Plain action
 * buttons, data view action buttons and grid action buttons each have their own loop but are
 * handled the same way. A new MicroflowAction owned by the button, with null as its second
 * argument, takes over the button's OldOnClickMicroflowSettings and replaces its Action.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.ActionButtons;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.ActionButtons;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
	internal class ActionButtonConversion : OneTimeConversionBase
	{
		public override string Name
		{
			get
			{
				return "ActionButtonConversion";
			}
		}

		public override void Convert(IProject project)
		{
			foreach (ActionButton actionButton in project.GetAllStorageObjects<ActionButton>())
			{
				actionButton.Action = new MicroflowAction(actionButton, null) {MicroflowSettings = actionButton.OldOnClickMicroflowSettings};
				// FixIDs runs after the new action is attached, so it sees the button together
				// with its action.
				FixIDs(actionButton);
			}
			foreach (DataViewActionButton actionButton in project.GetAllStorageObjects<DataViewActionButton>())
			{
                actionButton.Action = new MicroflowAction(actionButton, null) { MicroflowSettings = actionButton.OldOnClickMicroflowSettings };
				FixIDs(actionButton);
			}
			foreach (GridActionButton actionButton in project.GetAllStorageObjects<GridActionButton>())
			{
                actionButton.Action = new MicroflowAction(actionButton, null) { MicroflowSettings = actionButton.OldOnClickMicroflowSettings };
				FixIDs(actionButton);
			}
		}
	}
}
