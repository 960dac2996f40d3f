/*
 * Builds the property controls for a report column. Caption, alignment, format and visibility are
 * each bound to the column element through a getter and setter lambda, and then the controls
 * inherited from CommonForm are appended. The setters write straight to the element, so each
 * control reads and changes the column itself.
 */
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports
{
    [Form(typeof (BasicReportColumn))]
    internal class BasicReportColumnForm : CommonForm<BasicReportColumn>
    {
        public BasicReportColumnForm(BasicReportColumn obj) : base(obj){}

        public bool IsEtoConverted => true;
        protected override void CollectGeneralControls(IGroup group)
        {
            // The caption has no default value, while the three choice controls below each declare
            // one.
            group.AddTextBox("Caption")
                .Get(() => Element.Caption)
                .Set(v => Element.Caption = v);
            group.AddRadioButtonsEnum<AlignmentEnum>("Alignment", false)
                .Get(() => Element.Alignment)
                .Set(v => Element.Alignment = v)
                .DefaultValue(AlignmentEnum.Left);
                group.AddRadioButtonsEnum<ColumnFormat>("Format", false)
                .Get(() => Element.Format)
                .Set(v => Element.Format = v)
                .DefaultValue(ColumnFormat.Default);
                // The Yes and No labels map to true and false on Visible, and a new column starts
                // as visible.
                group.AddRadioButtonsBool("Visible", "Yes", "No")
                .Get(() => Element.Visible)
                .Set(v => Element.Visible = v)
                .DefaultValue(true);

            // The base call comes last, so the column-specific controls are added before the
            // inherited ones.
            base.CollectGeneralControls(group);
        }
    }
}
