/*
 * Dialog spec that shows a template's text editor and parameter grid, 700 wide, under a title
 * given by the caller.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Microflows
{
    public class TemplateForm : DefaultFormSpec
    {
        private readonly TemplateFormPart templateFormPart;

        public TemplateForm(Template template, string title)
        {
            Title = title;
            templateFormPart = new TemplateFormPart(template);
        }

        public override string Title { get; }

        public override int Width => 700;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Always asks the part for the Eto layout, in which the text editor is not resizable.
            templateFormPart.CollectControls(grp, useEto: true);
        }
    }
}
