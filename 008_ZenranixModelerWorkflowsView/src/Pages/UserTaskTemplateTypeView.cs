/*
 * Makes the user-task template type available to page templates, labelled for generating user task
 * detail pages and requiring two nested data views whose inner view holds placeholders for inputs
 * and buttons.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.PageTemplates;
using Zenranix.Modeler.Workflows.Pages;

namespace Zenranix.Modeler.Workflows.View.Pages
{
    [Service]
    public class UserTaskTemplateTypeView : TemplateTypeView<UserTaskTemplateType>
    {
        public override int Weight => 40;

        public override string ShowWhenCaption => "Generating user task detail pages";

        public override string ShowWhenRequirements => "Requires two nested data views, with the inner data view containing placeholders for data and button generation";

        protected override UserTaskTemplateType CreateType(PageTemplate container)
        {
            return new UserTaskTemplateType(container);
        }
    }
}
