/*
 * Properties form for radio button groups: it puts an orientation choice before the inherited
 * general controls and limits the events section to on-change.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups
{
    internal class RadioButtonGroupForm : InputWidgetForm<RadioButtonGroup>
    {
        public RadioButtonGroupForm(RadioButtonGroupView view)
            : base(view)
        {
        }

        protected override bool ShowRequired
        {
            // The Required option appears only for enumeration attributes and is hidden for
            // boolean and any other type.
            get { return Element.AttributeType is Modeler.DomainModels.EnumerationAttributeType; }
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            // "Horizontal" maps to true and "Vertical" to false, with horizontal as the default.
            group.AddRadioButtonsBool(
                "Orientation",
                "Horizontal",
                "Vertical"
                ).Get(() => Element.RenderHorizontal).Set(v => Element.RenderHorizontal = v).DefaultValue(true);

            base.CollectGeneralControls(group);
        }

        protected override void CollectEventsControls(IGroup grp)
        {
            // Replaces the inherited events controls, so only the on-change microflow is offered.
            MicroflowSettingsUtil.CollectControls(Element.OnChangeMicroflowSettings, grp, "On change", Element.OnChangeMicroflowConfig);
        }
    }
}
