/*
 * Defines the workflow-overview kind of workflow page template. The allowed snippet entity is the
 * workflow entity itself, and only the inputs placeholder is listed, so the base class checks for
 * no buttons placeholder.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;

namespace Zenranix.Modeler.Workflows.Pages
{
    [ModelClass("Forms", "WorkflowOverviewTemplateType", SdkName = "Pages$WorkflowOverviewTemplateType")]
    public sealed class WorkflowOverviewTemplateType : WorkflowTemplateType
    {
        protected override string TypeName => "workflow overview";

        protected override EntityIdentifier AllowedSnippetEntityId => WorkflowModuleIdentifiers.Workflow;

        public override IList<string> PlaceholderTypes => new[] { INPUTS_PLACEHOLDER };

        public WorkflowOverviewTemplateType(PageTemplate container) : base(container)
        {
        }
    }
}
