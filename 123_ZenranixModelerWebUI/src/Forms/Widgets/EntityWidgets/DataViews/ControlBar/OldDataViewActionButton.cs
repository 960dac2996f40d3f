/*
 * Data view control bar button that runs a client action on click, stored as Forms
 * DataViewActionButton and still matched under its older qualified name. It gives the action
 * editor an ActionConfig built from the surrounding data view.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Exporter;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewActionButton", OldQualifiedNames = new string[]
	{
		"Forms$DataViewMicroflowButton"
	})]
	[Obsolete]
	public class OldDataViewActionButton : OldDataViewControlBarButton, IActionContainer
	{
		[ModelProperty("Action", RetentionType.Instance)]
		public ClientAction Action { get; set; }

		public OldDataViewActionButton(IControlBar container) : base(container)
		{
		}

		public ActionConfig GetActionConfig(ClientAction clientAction)
		{
			// Container is the control bar and Container.Container is its data view, which
			// supplies the entity and the enclosing entity. The microflow part allows validation,
			// progress, asynchronous runs and confirmation.
			IEntity entity = this.Container.Container.GetEntity();
			IEntity enclosingEntity = this.Container.Container.FindEnclosingEntity();
			return new ActionConfig(entity, enclosingEntity, "On click")
			{
				MicroflowConfig = 
				{
					SupportsValidation = true,
					SupportsProgress = true,
					SupportsAsynchronous = true,
					SupportsConfirmation = true
				}
			};
		}
	}
}
