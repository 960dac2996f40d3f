namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	using Zenranix.Modeler.UIFramework;
	using Zenranix.Modeler.WebUI.Forms.ButtonBars;

	/// <summary>
	/// Properties form shared by the buttons of a grid's control bar; it adds the choice of the
	/// grid's default button.
	/// </summary>
	internal abstract class GridControlBarButtonForm<TButton> : ControlBarButtonForm<TButton>
		where TButton : GridControlBarButton
	{
		protected GridControlBarButtonForm(GridControlBarButtonView<TButton> view)
			: base(view)
		{
		}

		protected GridControlBarButtonForm(TButton element)
			: base(element)
		{
		}

		protected override void CollectGeneralControls(IGroup group)
		{
			base.CollectGeneralControls(group);

			group.AddRadioButtonsBool("Default button", "Yes", "No")
				.Get(() => Element.IsDefaultButton)
				.Set(v => Element.IsDefaultButton = v)
				.DefaultValue(false);
		}
	}
}
