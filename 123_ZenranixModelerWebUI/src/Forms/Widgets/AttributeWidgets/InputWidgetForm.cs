/*
 * Extends the attribute widget form with input-specific controls. The Required choice and its
 * message are placed ahead of the inherited general controls. The events group gets microflow
 * controls for on change, on enter and on leave.
 */
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets
{
	public abstract class InputWidgetForm<TWidget> : AttributeWidgetForm<TWidget, InputWidgetView<TWidget>> where TWidget : InputWidget
	{
		/// <summary>
		/// Subclasses return false to hide the Required controls.
		/// </summary>
		protected virtual bool ShowRequired
		{
			get
			{
				return true;
			}
		}

		protected InputWidgetForm(InputWidgetView<TWidget> view) : base(view)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			if (this.ShowRequired)
			{
				// These pointers route edits through the Required and RequiredMessage setters, so
				// each edit is recorded by the undo manager.
				Pointer<bool> required = PointerUtil.New<bool>(() => base.Element.Required, delegate(bool v)
				{
					base.Element.Required = v;
				});
				Pointer<string> requiredMessage = PointerUtil.New<string>(() => base.Element.RequiredMessage, delegate(string v)
				{
					base.Element.RequiredMessage = v;
				});
				this.CollectRequiredControls(group, required, requiredMessage);
			}
			base.CollectGeneralControls(group);
		}

		protected override void CollectEventsControls(IGroup grp)
		{
			// Each control group uses the same label and config that InputWidget uses when
			// checking and exporting that event.
			base.Element.OnChangeMicroflowSettings.CollectControls(grp, "On change", base.Element.OnChangeMicroflowConfig);
			base.Element.OnEnterMicroflowSettings.CollectControls(grp, "On enter", base.Element.OnEnterMicroflowConfig);
			base.Element.OnLeaveMicroflowSettings.CollectControls(grp, "On leave", base.Element.OnLeaveMicroflowConfig);
		}
	}
}
