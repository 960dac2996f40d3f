/*
 * Builds the property form of an action activity: an action selector, caption and auto-caption
 * fields, a background color combo box and an error handling choice. Each field is bound directly
 * to the activity through getters and setters.
 */
using Zenranix.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows {
	internal class ActionActivityForm : DefaultFormSpec {
		private readonly ActionActivity activity;
		private readonly Dictionary<ActionActivityColor, string> colors;

		public ActionActivityForm(ActionActivity activity, IActionActivityColorProvider colorProvider) {
			this.activity = activity;
			// Captions are built once per form, so the Default entry reflects the provider's color
			// at construction time. It reads as the Default caption followed by the effective
			// color in parentheses.
			colors = EnumUtil.GetValues<ActionActivityColor>().ToDictionary(c => c, c => EnumUtil.GetCaption(c));
			var color = colorProvider.GetColor(activity.Action);
			colors[ActionActivityColor.Default] = EnumUtil.GetCaption(ActionActivityColor.Default) + " ("+EnumUtil.GetCaption(color)+")";
		}

		public override string Title => throw new System.NotSupportedException();

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm) {
			grp.AddGroupBox("Action")
				.AddSelector<MicroflowAction>("Action", SelectAction)
				.Get(() => activity.Action)
				.Set(v => activity.Action = v);

			var commonGrp = grp.AddGroupBox("Common");

			commonGrp.AddTextBox("Caption")
				.Get(() => activity.Caption)
				.Set(v => activity.Caption = v)
				.SetEditorType(typeof(StringEditor))
				.MakeDefaultProperty();

			commonGrp.AddRadioButtonsBool("Auto-generate caption", "Yes", "No")
				.Get(() => activity.AutoGenerateCaption)
				.Set(v => activity.AutoGenerateCaption = v)
				.DefaultValue(true);

			commonGrp.AddComboBoxString("Background color", colors.Values, false)
				.Get(() => colors[activity.BackgroundColor])
				.Set(v => activity.BackgroundColor = colors.Single(c => c.Value == v).Key)
				.DefaultValue(colors[ActionActivityColor.Default]);

			commonGrp.AddComboBoxEnum<ErrorHandlingType>("Error handling type", activity.GetAllowedErrorHandlingTypes().ToList())
				.Get(() => activity.ErrorHandlingType)
				.Set(v => activity.ErrorHandlingType = v);
		}

		private SelectorResult<MicroflowAction> SelectAction(MicroflowAction action) {
			// With no action yet, the user picks one and its editor opens right away. With an
			// existing action, only its editor opens, and a cancel result is returned instead of a
			// new value.
			if (action == null) {
				var result = activity.SelectMicroflowAction();
				if (result.HasValue)
					ActionActivity.EditAction(result.Value);
				return result;
			}
			else {
				ActionActivity.EditAction(action);
				return SelectorResult.Cancel<MicroflowAction>();
			}
		}
	}
}
