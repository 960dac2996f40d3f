/*
 * Editing form for a report button: it adds a caption text box bound to the button's Caption,
 * ahead of the general widget controls from WidgetForm.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.GenerateButtons
{
    [Form(typeof(ReportButton))]
    internal class ReportButtonForm : WidgetForm<ReportButton>
    {
        public ReportButtonForm(ReportButton element) : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            group.AddTextBox("Caption")
                .Get(() => Element.Caption)
                .Set(v => Element.Caption = v);
            // The base call comes after the caption, so the caption is added first.
            base.CollectGeneralControls(group);
        }
    }
}
