/*
 * Adds a Yes/No radio pair for the pane's generate-on-load flag, with the same default as
 * ReportPane, ahead of the base widget controls.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportPanes
{
    class ReportPaneForm : WidgetForm<ReportPane, ReportPaneView>
    {
        public ReportPaneForm(ReportPaneView obj)
            : base(obj)
        { }

        protected override void CollectGeneralControls(IGroup group)
        {
            GroupUtil.AddRadioButtonsBool(group, "Generate on load", "Yes", "No").Get(() =>
                                Element.GenerateOnLoad).Set(v => Element.GenerateOnLoad = v).DefaultValue(ReportPane.DEFAULT_GENERATE_ON_LOAD);
            
            base.CollectGeneralControls(group);
        }
    }
}
