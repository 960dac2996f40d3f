/*
 * Builds the property form for a workflow. Each section override first lets the base form add its
 * controls and then appends controls bound to the workflow through getter and setter lambdas.
 * Three static helpers are shared with the workflow's context menu, so both paths apply the same
 * filters: choosing a context entity, choosing an admin page and generating a new admin page. The
 * page document type is needed only for page selection and creation.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.Microflows;
using Zenranix.Modeler.Core.View.Security;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.Workflows.Model;
using Zenranix.Modeler.Workflows.Pages;
using Zenranix.Modeler.Workflows.View.Pages;
using Zenranix.ModelSDK.Client;
using Image = System.Drawing.Image;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    internal class WorkflowForm : BaseWorkflowForm<Workflow>
    {
        /// <summary>
        /// Passed on to SelectPage and CreateNewPage so admin pages can be created.
        /// </summary>
        private readonly IPageDocumentType pageDocumentType;

        public WorkflowForm([NotNull] Workflow element, IPageDocumentType pageDocumentType) : base(element)
        {
            this.pageDocumentType = pageDocumentType;
        }
        
        protected override void CollectGeneralControls(IGroup grp)
        {
            base.CollectGeneralControls(grp);

            grp
                .AddTextBox("Caption")
                .Get(() => Element.Title)
                .Set(newTitle =>
                {
                    var oldTitle = Element.Title;
                    var workflowName = Element.WorkflowName;

                    // The workflow name follows the caption while it is empty or still equals the
                    // old caption. For example, with title "Leave" and name "Leave", setting the
                    // caption to "Leave request" updates both. If the name is "Vacation", the name
                    // stays as it is.
                    if (string.IsNullOrEmpty(workflowName.Text) || workflowName.Text == oldTitle)
                    {
                        workflowName.Text = newTitle;
                    }

                    Element.Title = newTitle;
                });
        }

        protected override void CollectDataControls(IGroup grp)
        {
            base.CollectDataControls(grp);

            // Candidates are filtered by SelectContextEntity, and the chosen identifier is written
            // straight onto the workflow parameter.
            grp
                .AddIdentifierSelector<EntityIdentifier, IEntity>(Element, "Workflow entity", entity => SelectContextEntity(Element, entity))
                .Get(() => Element.Parameter.EntityId)
                .Set(v => Element.Parameter.EntityId = v);

            grp.AddLabel("The workflow context entity (e.g. request) that travels through the workflow")
                .IndentControlMargin();
        }

        protected override void CollectDueDateControls(IGroup grp)
        {
            base.CollectDueDateControls(grp);

            // DueDate is edited through a getter/setter pointer, and its expression context is
            // created with DateTime as the expected type.
            grp.AddExpressionEditor(
                "Due by",
                PointerUtil.New<MicroflowExpression>(() => Element.DueDate, expr => Element.DueDate = expr),
                () => Element.CreateExpressionContext(DataType.DateTime)
            );
        }

        protected override void CollectAdminPageControls(IGroup grp)
        {
            base.CollectAdminPageControls(grp);

            grp.AddIdentifierSelector<PageIdentifier, Page>(Element, "Override admin page", page => SelectPage(Element, page, pageDocumentType))
                .Get(() => Element.AdminPageId)
                .Set(v => Element.AdminPageId = v);
            grp.AddLabel("Optional page used for displaying an instance of this workflow to the admin. This overrides a generic page used for all workflows in this app").IndentControlMargin();
        }

        protected override void CollectSecurityControls(IGroup grp)
        {
            base.CollectSecurityControls(grp);

            // No setter is bound, so roles change only through the Select button's dialog. An
            // empty list shows "(none)"; otherwise the role names are joined with
            // StringUtil.CommasAnd.
            grp
                .AddTextBoxAndButton("Allowed roles", "Select", OpenUserRolesSelector, true)
                .Get(() => Element.AllowedRoleIds.Count == 0
                    ? "(none)"
                    : StringUtil.CommasAnd(Element.AllowedRoleIds.Select(uid => uid.Name), ","));

            grp.AddLabel("Roles allowed to trigger instances of this workflow")
                .IndentControlMargin();
        }

        protected override void CollectDisplayInformationControls(IGroup grp)
        {
            base.CollectDisplayInformationControls(grp);

            FormUtils.AddStringTemplate(grp, "Workflow name", Element.WorkflowName);
            grp.AddLabel("The name for a workflow instance displayed to the end user")
                .IndentControlMargin();
            FormUtils.AddStringTemplate(grp, "Workflow description", Element.WorkflowDescription, true);
            grp.AddLabel("Information about the overall purpose of the workflow displayed to the end user")
                .IndentControlMargin();
        }

        protected override void CollectCommonControls(IGroup grp)
        {
            base.CollectCommonControls(grp);

            // Only a getter is bound, so this field does not write back to the workflow.
            grp.AddTextBox("Name").Get(() => Element.Name);
            grp.AddMultilineTextBox("Documentation", 5)
                .Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v);
        }

        /// <summary>
        /// Only entities the workflow parameter accepts (persistable ones) can be chosen; the same
        /// rule applies from the form and from the context menu.
        /// </summary>
        internal static SelectorResult<IEntity> SelectContextEntity(IHasContext context, IEntity currentEntity)
        {
            // An entity is accepted only when CheckEntity returns no value; any returned value
            // rejects it.
            return CommonSelectors.SelectEntity(context, currentEntity, true, entity =>
                !Parameter.CheckEntity(entity).HasValue);
        }

        /// <summary>
        /// Limits the picker to native-platform pages and passes CreateNewPage as the factory for a
        /// new page in the folder the picker supplies.
        /// </summary>
        internal static SelectorResult<Page> SelectPage(Workflow workflow, Page current, IPageDocumentType pageDocumentType)
        {
            return SelectorUtil.SelectPage(
                workflow,
                current,
                SupportedPlatform.Native,
                f => CreateNewPage(f, workflow, pageDocumentType)
            );
        }

        /// <summary>
        /// Creates and saves a native page from the workflow overview template, then decorates it
        /// with the workflow's parameter entity. The context menu's generate action calls this
        /// directly.
        /// </summary>
        internal static Page CreateNewPage(IFolder container, Workflow workflow, IPageDocumentType pageDocumentType)
        {
            return pageDocumentType.CreateAndSavePage(
                container,
                SupportedPlatform.Native, // NOTE: We know native will be supported
                new[] {typeof(WorkflowOverviewTemplateType)},
                "",
                page => WorkflowOverviewPageGenerator.DecoratePage(page, workflow.ParameterEntity));
        }

        /// <summary>
        /// Opens the module role selector in a transaction on the workflow. The current role ids
        /// are passed in, and the selection goes to SetAllowedRoles.
        /// </summary>
        private void OpenUserRolesSelector()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(
                new ModuleRoleSelectorFormSpec(
                    Element.GetModule(),
                    Element.AllowedRoleIds,
                    Element.SetAllowedRoles),
                Element,
                "edit allowed roles"
            );
        }
    }
}
