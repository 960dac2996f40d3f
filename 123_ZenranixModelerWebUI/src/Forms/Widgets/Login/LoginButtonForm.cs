/*
 * Extends the button form for a login button with a combobox that links the button to one
 * validation-message widget from the same form, or to none.
 */
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[Form(typeof(LoginButton))]
	class LoginButtonForm : ButtonForm<LoginButton>
	{
		public LoginButtonForm(LoginButton element) : base(element) { }

		protected override void CollectGeneralControls(IGroup group)
		{
			base.CollectGeneralControls(group);
			// The candidates are every ValidationMessage stored in the form that owns this button.
			var messages = Element.GetForm().GetAllStorageObjects<ValidationMessage>();
			// Each candidate is shown by its Name, and the "(None)" entry is the option for having
			// no linked widget.
			group.AddWidgetCombobox("Validation message widget", messages, () => Element.ValidationMessageWidget, v => Element.ValidationMessageWidget = v, w => w.Name, "(None)");
		}
	}
}
