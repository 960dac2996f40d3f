/*
 * Binding surface for a user profile button: tooltip, avatar, sign-in text, and sign-in and menu
 * toggle commands.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.UserProfile
{
	public interface IUserProfileMenuButtonViewModel
	{
		string ToolTip { get; }

		Image UserAvatar { get; }

		MxDockCommand SignInCommand { get; }

		MxDockCommand<object> ToggleUserProfileMenuCommand { get; }

		string SignInText { get; }
	}
}
