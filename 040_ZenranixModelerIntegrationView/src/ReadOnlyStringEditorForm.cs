/*
 * StringEditorForm variant that shows the text in a twelve-line box bound only through Get, with
 * no Set, and offers only an OK button.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.Integration.View
{
	public class ReadOnlyStringEditorForm : StringEditorForm
	{
		public ReadOnlyStringEditorForm(string title, string text) : base(title, text)
		{
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddMultilineTextBox("Text", 12, null, false, true)
				.Get(() => this.Text)
				.ShowLabel(false)
				.MakeDefaultProperty()
				.SetResizable(true);
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// With no cancel button, the dialog can only be confirmed.
			yield return new OkButton(this.OkButtonCaption);
		}
	}
}
