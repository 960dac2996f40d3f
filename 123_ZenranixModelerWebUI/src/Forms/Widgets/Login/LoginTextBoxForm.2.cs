/*
 * Builds the property-editor controls for a login text box widget: a placeholder field in the
 * general group, and a label group whose controls depend on the label settings.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
    internal class LoginTextBoxForm: WidgetForm<LoginTextBox, LoginTextBoxView>
	{
		public LoginTextBoxForm(LoginTextBoxView view): base(view)
		{
		}

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddTextBox("Placeholder")
				.Get(() => Element.Placeholder)
				.Set(v => Element.Placeholder = v);

		}

		protected override void CollectLabelControls(IGroup grp)
		{
			grp.AddRadioButtonsBool("Show label", "Yes", "No")
							.Get(() => Element.ShowLabel)
							.Set(v => Element.ShowLabel = v);
			// The caption and orientation controls are added only while the label is shown,
			// because the branch reads the value at the time the group is built.
			if(Element.ShowLabel)
			{
				grp.AddTextBox("Label caption")
				.Get(() => Element.Label)
				.Set(s => Element.Label = s);

				grp.AddRadioButtonsBool("Form orientation", "Horizontal", "Vertical")
				.Get(() => Element.RenderHorizontal)
				.Set(v => Element.RenderHorizontal = v)
				.DefaultValue(true);
				if(Element.RenderHorizontal)
				{
					// The width is a weight from 1 to 11 and is offered only for horizontal
					// layout, defaulting to 3.
					grp.AddNumericUpDown("Label width (weight)", 1, 11)
					.Get(() => Element.LabelWidth)
					.Set(v => Element.LabelWidth = v)
					.DefaultValue(3);
				}
			}
		}
	}
}
