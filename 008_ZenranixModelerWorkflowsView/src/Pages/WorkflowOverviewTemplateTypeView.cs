/*
 * Makes the workflow-overview template type available to page templates, labelled for generating
 * workflow admin pages and requiring two nested data views with an input placeholder. CreateType
 * builds the type for the template that holds it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.Workflows.Pages;

namespace Zenranix.Modeler.Workflows.View.Pages
{
    [Service]
    public class WorkflowOverviewTemplateTypeView : TemplateTypeView<WorkflowOverviewTemplateType>
    {
        public override int Weight => 50;

        public override string ShowWhenCaption => "Generating workflow admin pages";

        public override string ShowWhenRequirements => "Requires two nested data views with a placeholder for input generation";

        protected override WorkflowOverviewTemplateType CreateType(PageTemplate container)
        {
            return new WorkflowOverviewTemplateType(container);
        }
    }
}
