/*
 * Provides extension helpers that map between an action item and the document its action targets,
 * and build the microflow configuration from the elements that contain the item.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public static class ActionItemUtil
	{
		/// <summary>
		/// The identifier's runtime type picks the action. A PageIdentifier gives a FormAction and
		/// a MicroflowIdentifier gives a MicroflowAction, whose settings also adjust parameters to
		/// the config. Null gives NoAction. An existing action of the right type is kept, so its
		/// other settings survive. Any other identifier type throws InvalidOperationException.
		/// </summary>
		public static void SetTargetId(this IActionItem actionItem, Identifier documentId, MicroflowSettingsConfig microflowConfig)
		{
			PageIdentifier pageIdentifier = documentId as PageIdentifier;
			if (pageIdentifier != null)
			{
				if (!(actionItem.Action is FormAction))
					actionItem.Action = new FormAction(actionItem);
				((FormAction)actionItem.Action).PageSettings.PageId = pageIdentifier;
				return;
			}
			MicroflowIdentifier microflowIdentifier = documentId as MicroflowIdentifier;
			if (microflowIdentifier != null)
			{
				if (!(actionItem.Action is MicroflowAction))
					actionItem.Action = new MicroflowAction(actionItem);
				((MicroflowAction)actionItem.Action).MicroflowSettings.SetMicroflowAndFixParameters(microflowConfig, microflowIdentifier);
				return;
			}
			if (documentId == null)
			{
				if (!(actionItem.Action is NoAction))
					actionItem.Action = new NoAction(actionItem);
				return;
			}
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Returns the page id or microflow id of the current action. NoAction, or any other action
		/// type, yields null.
		/// </summary>
		public static Identifier GetTargetId(this IActionItem actionItem)
		{
			FormAction formAction = actionItem.Action as FormAction;
			if (formAction != null)
				return formAction.PageSettings.PageId;
			MicroflowAction microflowAction = actionItem.Action as MicroflowAction;
			if (microflowAction != null)
				return microflowAction.MicroflowSettings.MicroflowId;
			return null;
		}

		/// <summary>
		/// The config is rebuilt on each call. Entity comes from the nearest containing
		/// IEntityContext, and EnclosingEntity comes from the nearest containing EntityWidget.
		/// </summary>
		public static MicroflowSettingsConfig GetMicroflowConfig(this IActionItem actionItem)
		{
			return new MicroflowSettingsConfig("Microflow")
			{
				IsMicroflowRequired = true,
				Entity = actionItem.FindContaining<IEntityContext>().Apply(ew => ew.GetEntity()),
				EnclosingEntity = actionItem.FindContaining<WebUI.Forms.Widgets.EntityWidgets.EntityWidget>().Apply(ew => ew.FindEnclosingEntity())
			};
		}
	}
}
