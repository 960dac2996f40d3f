/*
 * Shared form for login text boxes: it adds a placeholder to the general controls and builds label
 * controls whose set depends on the element's current label settings.
 */
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	abstract class LoginTextBoxForm<TLoginTextBox> : WidgetForm<TLoginTextBox> where TLoginTextBox : LoginTextBox
	{
		protected LoginTextBoxForm(TLoginTextBox element) : base(element) { }

		protected override void CollectGeneralControls(IGroup grp)
		{
			base.CollectGeneralControls(grp);
			grp.AddTextBox("Placeholder")
				.Get(() => Element.Placeholder)
				.Set(v => Element.Placeholder = v);
		}

		protected override void CollectLabelControls(IGroup grp)
		{
			// Turning the label on or off also passes the project's default language code to the
			// element.
			grp.AddRadioButtonsBool("Show label", "Yes", "No", false)
				.Get(() => Element.ShowLabel)
				.Set(v => Element.SetShowLabel(v, Element.GetProject().Settings.LanguageSettings.DefaultLanguageCode));

			// Caption and orientation controls are only added while the label is shown.
			if (Element.ShowLabel)
			{
				grp.AddTextBox("Label caption")
					.Get(() => Element.Label)
					.Set(s => Element.Label = s);
				grp.AddRadioButtonsBool("Form orientation", "Horizontal", "Vertical", false)
					.Get(() => Element.RenderHorizontal)
					.Set(v => Element.RenderHorizontal = v)
					.DefaultValue(true);

				// Label width only applies to the horizontal layout, so it is only offered there.
				if (Element.RenderHorizontal)
				{
					// Width is a weight between 1 and 11, starting at 3.
					grp.AddNumericUpDown("Label width (weight)", 1, 11)
						.Get(() => Element.LabelWidth)
						.Set(v => Element.LabelWidth = v)
						.DefaultValue(3);
				}
			}
		}
	}
}
