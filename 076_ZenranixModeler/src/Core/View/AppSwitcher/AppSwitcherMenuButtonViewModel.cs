/*
 * View model for the toolbar button that opens and closes the app-switcher menu. Visible is fixed
 * at construction from the market restrictions. Each run of the toggle command creates a fresh
 * AppSwitcherMenuViewModel. It then asks the popup manager to toggle an AppSwitcherMenu anchored
 * at the control passed as the command parameter.
 */
using System.Windows.Input;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Popups;
using Zenranix.Modeler.Controls.UrlOpeners;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    [Service]
    public class AppSwitcherMenuButtonViewModel : ViewModel, IAppSwitcherMenuButtonViewModel
    {
        public bool Visible { get; }

        private bool isChecked;

        public bool IsChecked
        {
            get => isChecked;
            set => SetField(ref isChecked, value);
        }

        public ICommand ToggleAppSwitcherMenuCommand { get; }

        public AppSwitcherMenuButtonViewModel(
            IMarketRestrictions marketRestrictions,
            IPopupManager popupManager,
            IAppSwitcherItemsProvider appSwitcherItemsProvider,
            IGuiThreadExecutor guiThreadExecutor,
            IUrlOpener urlOpener,
            IAnalyticsEventManager analyticsEventManager,
            IMxDockCommandFactory mxDockCommandFactory)
        {
            Visible = !marketRestrictions.AppSwitcherMenuDisabled;
            ToggleAppSwitcherMenuCommand = mxDockCommandFactory.Create<object>(toggleControl =>
            {
                // A new view model per run, so no menu state carries over from one opening to the
                // next.
                var appSwitcherMenuViewModel = new AppSwitcherMenuViewModel(appSwitcherItemsProvider, urlOpener,
                    analyticsEventManager);
                // Unchecks the button whenever the menu closes, so its checked look matches the
                // popup.
                appSwitcherMenuViewModel.Closed += () => IsChecked = false;
                popupManager.Toggle<AppSwitcherMenu>(appSwitcherMenuViewModel, toggleControl);
            });
        }
    }
}
