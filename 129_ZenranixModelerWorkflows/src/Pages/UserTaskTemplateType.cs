/*
 * Defines the user-task kind of workflow page template. The allowed snippet entity is the workflow
 * user-task entity, and the base class requires both the inputs and the buttons placeholders, as
 * listed in PlaceholderTypes.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;

namespace Zenranix.Modeler.Workflows.Pages
{
    [ModelClass("Forms", "UserTaskTemplateType", SdkName = "Pages$UserTaskTemplateType")]
    public sealed class UserTaskTemplateType : WorkflowTemplateType
    {
        protected override string TypeName => "user task";

        protected override EntityIdentifier AllowedSnippetEntityId => WorkflowModuleIdentifiers.WorkflowUserTask;

        public override IList<string> PlaceholderTypes => new[] { INPUTS_PLACEHOLDER, BUTTONS_PLACEHOLDER };

        public UserTaskTemplateType(PageTemplate container) : base(container)
        {
        }
    }
}
