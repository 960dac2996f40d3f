/*
 * Exposes what the dock bar binds to: title, icon, version and labels, flags for an open project
 * and for sign-in, and child view models for deployment, app switching, history, view app and user
 * profile. It also holds an observable collection of dock buttons and has an Init step.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Eto.Drawing;
using Zenranix.Modeler.Core.View.UserProfile;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IMxDockViewModel : INotifyPropertyChanged
	{
        string Title { get; }
		Image AppIcon { get; }
		bool IsProjectOpen { get; }
		IMxDockDeploymentViewModel DeploymentViewModel { get; }
		IAppSwitcherMenuButtonViewModel AppSwitcherMenuButtonViewModel { get; }
		IHistoryNavigationViewModel HistoryNavigationViewModel { get; }
		IViewAppViewModel ViewAppViewModel { get; }

		ObservableCollection<MxDockButtonViewModel> ButtonViewModels { get; }
        IUserProfileMenuButtonViewModel UserProfileMenuButtonViewModel { get; }

        bool IsUserSignedIn { get; }

        bool IsUserSignedOut { get; }

		string Version { get; }

        string ViewAppText { get; }
        string StopText { get; }

		void Init();
	}
}
