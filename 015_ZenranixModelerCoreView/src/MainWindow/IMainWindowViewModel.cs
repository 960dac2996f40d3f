/*
 * View models for the main window, its sign-in menu and its app-viewing button, each exposing
 * bound state and commands. The main window view model carries location, size and window state,
 * and their setters are marked as used implicitly. It also holds the dock bar's view model.
 */
using System.Windows.Input;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IMainWindowViewModel
	{
		Point Location { get; [UsedImplicitly] set; }

		Size Size { get; [UsedImplicitly] set; }

		WindowState WindowState { get; [UsedImplicitly] set; }

		IMxDockViewModel MxDockViewModel { get; }

		void Init();
		void InitGuiPlugins();
		/// <summary>
		/// Receives the bounds to restore separately from the current Location and Size, and
		/// returns a bool.
		/// </summary>
		bool Close(Point restoreLocation, Size restoreSize);
	}

	public interface ISignInMenuViewModel
	{
		string SignInMenuHeader { get; }

		string SignInMenuTooltip { get; }

		ICommand SignInCommand { get; }

		ICommand SignOutCommand { get; }

		ICommand MyAppsCommand { get; }

		ICommand DeveloperPortalCommand { get; }

		ICommand MyProfileCommand { get; }

		void Init();
	}

	public interface IViewAppViewModel
	{
		bool IsViewAppEnabled { get; set; }

		Image ViewAppButtonIcon { get; }

		ICommand ResponsiveBrowserCommand { get; }

		ICommand TabletBrowserCommand { get; }

		ICommand PhoneBrowserCommand { get; }

		ICommand ResponsiveWebOfflineCommand { get; }
		ICommand TabletWebOfflineCommand { get; }

		ICommand PhoneWebOfflineCommand { get; }

		ICommand ViewInZenranixAppCommand { get; }
	}
}
