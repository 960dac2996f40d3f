/*
 * Form part for the open-workflow page action: an admin page selector plus a hint label.
 * SelectPage is internal and static so that the form part provider's "Select admin page…" task can
 * call it as well. It asks SelectorUtil for a page on the Native platform. It supplies
 * CreateNewPage so that a new page can be made from the selector, built from the workflow overview
 * template and decorated by WorkflowOverviewPageGenerator.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Pages.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Workflows.Pages;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.Workflows.View.Pages.Actions
{
    public class OpenWorkflowClientActionFormPart : IClientActionFormPart
    {
        private readonly OpenWorkflowClientAction action;
        private readonly IPageDocumentType pageDocumentType;

        public OpenWorkflowClientActionFormPart(OpenWorkflowClientAction action, IPageDocumentType pageDocumentType)
        {
            this.action = action;
            this.pageDocumentType = pageDocumentType;
        }

        public void CollectControls(IGroup grp)
        {
            // The selector is bound to DefaultPageId, so the action stores a page identifier; the
            // lambda receives the current page and forwards it to SelectPage.
            grp.AddIdentifierSelector<PageIdentifier, Page>(action, "Admin page", page => SelectPage(action, page, pageDocumentType))
                .Get(() => action.DefaultPageId)
                .Set(v => action.DefaultPageId = v);
            grp.AddLabel("Generic admin page. Can be overridden by a specific page per workflow").IndentControlMargin();
        }

        internal static SelectorResult<Page> SelectPage(IDocumentObject container, Page current, IPageDocumentType pageDocumentType)
        {
            return SelectorUtil.SelectPage(container, current, Zenranix.ModelSDK.Client.SupportedPlatform.Native, f => CreateNewPage(f, pageDocumentType));
        }

        private static Page CreateNewPage(IFolder container, IPageDocumentType pageDocumentType)
        {
            // Saves the new page in the chosen folder for the Native platform with
            // WorkflowOverviewTemplateType as the only template type and an empty string argument.
            // It then passes Option.None to DecoratePage.
            return pageDocumentType.CreateAndSavePage(container, Zenranix.ModelSDK.Client.SupportedPlatform.Native, new[] { typeof(WorkflowOverviewTemplateType) }, "", page => WorkflowOverviewPageGenerator.DecoratePage(page, Option.None));
        }
    }
}
