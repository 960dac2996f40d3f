namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons
{
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

	/// <summary>
	/// Properties form shared by the buttons: caption, render type and style, then what the
	/// particular button adds.
	/// </summary>
	public abstract class ButtonForm<TButton> : ConditionallyVisibleWidgetForm<TButton, ButtonView<TButton>>
		where TButton : Button
	{
		private readonly ClientTemplateFormPart captionFormPart;

		protected ButtonForm(ButtonView<TButton> view)
			: base(view)
		{
			captionFormPart = new ClientTemplateFormPart(Element.Caption, false);
		}

		protected ButtonForm(TButton element)
			: base(element)
		{
			captionFormPart = new ClientTemplateFormPart(Element.Caption, false);
		}

		/// <summary>
		/// The view the form was opened from; null for a form made from the element alone.
		/// </summary>
		protected ButtonView<TButton> View
		{
			get { return view; }
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			captionFormPart.CollectControls(group);

			group.AddRadioButtonsEnum<RenderType>("Render type")
				.Get(() => Element.RenderType)
				.Set(v => Element.RenderType = v)
				.DefaultValue(RenderType.Button);

			group.AddComboBoxEnum<ButtonStyle>("Button style")
				.Get(() => Element.ButtonStyle)
				.Set(v => Element.ButtonStyle = v)
				.DefaultValue(ButtonStyle.Default);

			CollectAdditionalButtonControls(group);
		}

		/// <summary>
		/// Controls of the particular button, below the common button controls.
		/// </summary>
		protected virtual void CollectAdditionalButtonControls(IGroup group)
		{
		}
	}
}
