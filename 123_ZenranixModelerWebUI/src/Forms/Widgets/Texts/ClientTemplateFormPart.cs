namespace Zenranix.Modeler.WebUI.Forms.Widgets.Texts
{
	using Zenranix.Modeler.UIFramework;

	/// <summary>
	/// Edits the text of a client template (a caption) in the current language, in a form of its
	/// own or in a dialog.
	/// </summary>
	public class ClientTemplateFormPart
	{
		private const int MULTILINE_ROWS = 4;

		private readonly ClientTemplate template;
		private readonly bool multiline;
		private readonly string caption;

		public ClientTemplateFormPart(ClientTemplate template, bool multiline, string caption = "Caption")
		{
			this.template = template;
			this.multiline = multiline;
			this.caption = caption;
		}

		public void CollectControls(IGroup group)
		{
			var textBox = multiline ? group.AddMultilineTextBox(caption, MULTILINE_ROWS) : group.AddTextBox(caption);
			textBox
				.Get(() => template.TemplateText.CurrentText)
				.Set(v => template.TemplateText.CurrentText = v);
		}

		/// <summary>
		/// Shows the template in a dialog; the change is one undo step.
		/// </summary>
		public void EditTemplate()
		{
			new ClientTemplateForm(this).ObsoleteShowEtoDialogInTransaction(template, "edit " + caption.ToLowerInvariant());
		}

		private class ClientTemplateForm : DefaultFormSpec
		{
			private readonly ClientTemplateFormPart formPart;

			public ClientTemplateForm(ClientTemplateFormPart formPart)
			{
				this.formPart = formPart;
			}

			public override string Title => "Edit " + formPart.caption.ToLowerInvariant();

			public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
			{
				formPart.CollectControls(grp);
			}
		}
	}
}
