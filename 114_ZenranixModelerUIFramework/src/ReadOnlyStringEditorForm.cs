using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework
{
    /// <summary>
    /// Same dialog as StringEditorForm, but the text can only be shown, with just an OK button.
    /// </summary>
    public class ReadOnlyStringEditorForm : StringEditorForm
    {
        public ReadOnlyStringEditorForm(string title, string text)
            : base(title, text)
        { }

        /// <summary>
        /// Shows the string that initialized the dialog in a multiline text box.
        /// </summary>
        /// <param name="grp">The group the controls are added to.</param>
        /// <param name="uiForm">The form that hosts the controls.</param>
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Only a getter is bound, so the box shows the text but the dialog never changes it;
            // 12 sets the box's line size.
            grp.AddMultilineTextBox("Text", 12).Get(() => Text)
                .ShowLabel(false)
                .MakeDefaultProperty()
                .SetResizable(true);
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("OK", true, false, true, true);
        }
    }
}
