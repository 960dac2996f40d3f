/*
 * Lays out the property editor for labeled widgets in two tabs. The General tab holds group boxes
 * for general, data source, label, formatting, editability, visibility and events, in that order.
 * The Common tab holds the common controls. Each Collect method fills only its own group box, and
 * subclasses override those methods to add their fields.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
	public abstract class LabeledWidgetForm<TWidget, TWidgetView> : ConditionallyEditableWidgetForm<TWidget, TWidgetView> where TWidget : LabeledWidget where TWidgetView : LabeledWidgetView<TWidget>
	{
		private const string LABEL_LABEL = "Label";

		protected LabeledWidgetForm(TWidgetView view) : base(view)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			TabControlSpec tabControlSpec = grp.AddTabControl();
			TabPageSpec tabPageSpec = tabControlSpec.AddTabPage(GENERAL_LABEL);
			TabPageSpec tabPageSpec2 = tabControlSpec.AddTabPage(COMMON_LABEL);
			// The call order sets the order in which the group boxes appear on the General tab.
			this.CollectGeneralControls(tabPageSpec.AddGroupBox(GENERAL_LABEL));
			this.CollectDataSourceControls(tabPageSpec.AddGroupBox(DATASOURCE_LABEL));
			this.CollectLabelControls(tabPageSpec.AddGroupBox(LABEL_LABEL));
			this.CollectFormattingControls(tabPageSpec.AddGroupBox(FORMATTING_LABEL));
			this.CollectEditabilityControls(tabPageSpec.AddGroupBox(EDITABILITY_LABEL));
			this.CollectVisibilityControls(tabPageSpec.AddGroupBox(VISIBILITY_LABEL));
			this.CollectEventsControls(tabPageSpec.AddGroupBox(EVENTS_LABEL));
			this.CollectCommonControls(tabPageSpec2.AddGroupBox(COMMON_LABEL));
		}

		private void CollectLabelControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Show label", "Yes", "No", false, extraVerticalSpace: 0, disabledValues: null).Get(() => base.Element.ShowLabel).Set(delegate(bool v)
			{
				base.Element.ShowLabel = v;
			});
			// The caption text box is added only if ShowLabel is true at the moment the controls
			// are collected.
			if (base.Element.ShowLabel)
			{
				grp.AddTextBox("Label caption", null).Get(() => base.Element.Label).Set(delegate(string s)
				{
					base.Element.Label = s;
				});
			}
		}
	}
}
