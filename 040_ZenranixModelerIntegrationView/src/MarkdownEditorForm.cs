/*
 * A string editor dialog that adds a GFM syntax note after the controls of its base
 * StringEditorForm.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
    public class MarkdownEditorForm : StringEditorForm
    {
        public MarkdownEditorForm(string title, string text) : base(title, text)
        {
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);
            grp.AddGfmSyntaxNote();
        }
    }
}
