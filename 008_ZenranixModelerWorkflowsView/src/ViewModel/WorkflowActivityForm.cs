/*
 * Builds the properties form shared by workflow activities: a caption box bound straight to the
 * element when captions are editable, and a name box whose value is buffered, validated and only
 * applied as a rename when OK is pressed.
 */
using System.Linq.Expressions;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.Model;

namespace Zenranix.Modeler.Workflows.View.ViewModel
{
    public abstract class WorkflowActivityForm<T> : BaseWorkflowForm<T> where T : WorkflowActivity
    {
        private readonly bool captionEditable;

        protected WorkflowActivityForm([NotNull] T element, bool captionEditable = true) : base(element)
        {
            this.captionEditable = captionEditable;
            this.newName = element.Name;
        }

        /// <summary>
        /// Edits to the name land here rather than on the element, starting from the element's
        /// current name.
        /// </summary>
        private string newName;

        protected override void CollectGeneralControls(IGroup grp)
        {
            base.CollectGeneralControls(grp);
            if (!captionEditable)
                return;
            grp.AddTextBox("Caption")
                .Get(() => Element.Caption)
                .Set(v => Element.Caption = v)
                .MakeDefaultProperty();
        }

        protected override void CollectCommonControls(IGroup grp)
        {
            base.CollectCommonControls(grp);
            grp.AddTextBox("Name")
                .Get(() => newName)
                .Set(v => newName = v)
                .Validate(() =>
            {
                // A null return means the name is valid; otherwise the naming rule's failure is
                // shown as an error.
                Result result = NameUtil.IsValidName(WorkflowActivity.NameConfig, newName);
                return result.Successful
                    ? null
                    : Validation.FromResult(ValidationType.Error, result);
            });
        }

        public override bool OnOKPressed()
        {
            // A refusal from the base form stops here before any rename is tried.
            if (!base.OnOKPressed())
                return false;
            return WorkflowUtils.Rename(Element, ActionMode.CheckAndDo, newName);
        }
    }
}
