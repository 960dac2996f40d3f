/*
 * Displays a login button through the general button view, adding no behaviour of its own beyond
 * binding the LoginButton type.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.View;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Buttons;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Login
{
	[UsedImplicitly]
	class LoginButtonView : ButtonView<LoginButton>
	{
		public LoginButtonView(IFormsContainerView container, LoginButton widget) : base(container, widget)	{ }
	}
}
