/*
 * Code-behind for the dashboard's top-level WPF control. Handlers wired up in XAML do one of two
 * things: they move the view model to another page (My Apps, template chooser or template
 * details), or they re-raise the click as one of this control's own events, passing the item where
 * there is one. The view model is read from DataContext each time it is needed, so DataContext
 * must be set before any handler that uses ViewModel runs. The constructor strips focus visual
 * styles from the loaded logical tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels;
using Zenranix.Modeler.ProjectHandling.Creators;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard
{
    public partial class DashboardControl : UserControl
    {
        /// <summary>
        /// Each event is raised only through "?.Invoke", so a click that arrives while no
        /// subscriber is attached is dropped without error.
        /// </summary>
        public event Action AppStoreClicked;
        public event Action DeveloperPortalClicked;
        public event Action<AppTemplate> AppTemplateActivated;
        public event Action OpenAppClicked;
        public event Action SignInClicked;
        public event Action<AppInfo> AppHovered;
        public event Action<AppInfo> AppActivated;
        public event Action<string> ProjectDashboardActivated;

        public DashboardControl()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent because the logical children only exist once the XAML
            // has been loaded; called earlier, the walk would find no children.
            DisableFocusVisualStyle(this);
        }

        private IDashboardViewModel ViewModel
        {
            // The cast happens on every access: if DataContext is unset the handlers fail with a
            // NullReferenceException, and if it is another type the cast throws
            // InvalidCastException.
            get { return (IDashboardViewModel) DataContext; }
        }

        private void OnMyAppsLinkClicked(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SwitchToMyApps();
        }

        private void OnAppStoreLinkClicked(object sender, MouseButtonEventArgs e)
        {
            AppStoreClicked?.Invoke();
        }

        private void OnDeveloperPortalLinkClicked(object sender, MouseButtonEventArgs e)
        {
            DeveloperPortalClicked?.Invoke();
        }

        private void OnBackToDashboardClicked()
        {
            ViewModel.SwitchToMyApps();
        }

        private void OnTemplateSelected(NewAppTemplate template)
        {
            ViewModel.SwitchToTemplateDetails(template);
        }

        private void OnBackToTemplateChooserClicked()
        {
            ViewModel.SwitchToTemplateChooser();
        }

        private void OnNewAppClicked()
        {
            // Starting a new app and going back from template details both lead to the template
            // chooser; only the back-to-dashboard and My Apps links return to My Apps.
            ViewModel.SwitchToTemplateChooser();
        }

        private void OnOpenAppClicked()
        {
            OpenAppClicked?.Invoke();
        }

        private void OnSignInClicked()
        {
            SignInClicked?.Invoke();
        }

        private void ActivateTemplate(AppTemplate appTemplate)
        {
            AppTemplateActivated?.Invoke(appTemplate);
        }

        private void OnAppHovered(AppInfo appInfo)
        {
            AppHovered?.Invoke(appInfo);
        }

        private void OnAppActivated(AppInfo appInfo)
        {
            AppActivated?.Invoke(appInfo);
        }

        private void OnProjectDashboardActivated(string sprintrProjectId)
        {
            ProjectDashboardActivated?.Invoke(sprintrProjectId);
        }

        /// <summary>
        /// Workaround for the WPF problem with focus visual style.
        /// </summary>
        public static void DisableFocusVisualStyle(object root)
        {
            // Walks the tree depth first, clearing FocusVisualStyle on every Control it meets;
            // non-Control elements are still descended into.
            var control = root as Control;
            if (control != null)
            {
                control.FocusVisualStyle = null;
            }

            var element = root as DependencyObject;
            // Logical children can be plain objects such as strings, which are not
            // DependencyObjects and end that branch of the recursion.
            if (element == null)
            {
                return;
            }

            // Only the logical tree is visited, so elements that exist only in a template's visual
            // tree keep their focus style.
            foreach (var child in LogicalTreeHelper.GetChildren(element))
            {
                DisableFocusVisualStyle(child);
            }
        }

        private void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            // When contents overflow the active tab editor area, WPF tries to bring the focussed element into view.
            // This causes the whole dashboard element to be scrolled out view, due to the focus style used on buttons and links.
            e.Handled = true;
        }
    }
}
