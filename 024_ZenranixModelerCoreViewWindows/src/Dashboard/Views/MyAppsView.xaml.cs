/*
 * Code-behind for the My Apps page. It raises events for new, open and sign-in actions and for
 * clicks on or hovers over the listed apps; the app concerned is read from the DataContext of the
 * element that sent the event, which the XAML binds to a MyApp or a DiscoverZenranixLink. Other
 * actions, such as showing all apps or opening a link, go straight to the MyAppsViewModel taken
 * from this view's DataContext. InverseBooleanConverter negates a bool for bindings.
 */
using System;
using System.Windows.Input;
using Zenranix.Common;
using Zenranix.Modeler.Core.View.CrossPlatform.Dashboard;
using Zenranix.Modeler.Core.View.Windows.Dashboard.ViewModels;
using Zenranix.Modeler.AppStoreConnector.Proxies;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace Zenranix.Modeler.Core.View.Windows.Dashboard.Views
{
    public partial class MyAppsView : System.Windows.Controls.UserControl
    {
        public event Action NewAppClicked;
        public event Action OpenAppClicked;
        public event Action SignInClicked;
        public event Action<AppInfo> AppHovered;
        public event Action<AppInfo> AppActivated;
        public event Action<string> ProjectDashboardActivated;

        public MyAppsView()
        {
            this.InitializeComponent();
            // Reuses DashboardControl's static helper, so this page's controls also lose their
            // focus visual style.
            DashboardControl.DisableFocusVisualStyle(this);
        }

        private MyAppsViewModel ViewModel
        {
            get { return (MyAppsViewModel) this.DataContext; }
        }

        private void OnNewAppClicked(object sender, RoutedEventArgs e)
        {
            NewAppClicked?.Invoke();
        }

        private void OnOpenAppClicked(object sender, RoutedEventArgs e)
        {
            OpenAppClicked?.Invoke();
        }

        private void OnOpenClicked(object sender, MouseButtonEventArgs e)
        {
            // In an item template each row's DataContext is its bound item; a sender that is not a
            // FrameworkElement, or whose item is not a MyApp, is ignored silently.
            var grid = sender as FrameworkElement;

            if (grid != null)
            {
                var app = grid.DataContext as MyApp;

                if (app != null)
                {
                    AppActivated?.Invoke(app.ToAppInfo());
                }
            }
        }

        private void OnProjectDashboardClicked(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as FrameworkElement;

            if (grid != null)
            {
                var app = grid.DataContext as MyApp;

                if (app != null)
                {
                    // Passes the project id from the app description as it is, which may be null
                    // if the description holds none.
                    ProjectDashboardActivated?.Invoke(app.AppDescription.SprintrProjectId);
                }
            }
        }

        private void OnShowAllAppsClicked(object sender, RoutedEventArgs e)
        {
            // Nothing in this view sets ShowAllApps back to false.
            this.ViewModel.ShowAllApps = true;
        }

        private void OnDiscoverZenranixLinkClicked(object sender, MouseButtonEventArgs e)
        {
            var grid = sender as FrameworkElement;

            if (grid != null)
            {
                var link = grid.DataContext as DiscoverZenranixLink;

                if (link != null)
                {
                    this.ViewModel.OpenUrl(link.Url);
                }
            }
        }

        private void OnNoAppsMessageClicked(object sender, MouseButtonEventArgs e)
        {
            // The empty-list message leads to creating an app when signed in, which raises
            // NewAppClicked, and otherwise to signing in.
            if (ViewModel.IsSignedIn)
            {
                OnNewAppClicked(sender, e);
            }
            else
            {
                SignInClicked?.Invoke();
            }
        }

        private void OnRecentAppMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var grid = sender as FrameworkElement;

            if (grid != null)
            {
                var app = grid.DataContext as MyApp;

                if (app != null)
                {
                    AppHovered?.Invoke(app.ToAppInfo());
                }
            }
        }

        private void OnRecentAppMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Null tells subscribers that no app is hovered any more; it pairs with the non-null
            // AppInfo raised on mouse enter.
            AppHovered?.Invoke(null);
        }
    }
    
    class InverseBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a bool, null included, throws InvalidOperationException
            // instead of returning a fallback value.
            if (!(value is bool))
                throw new InvalidOperationException("Value is not a boolean");

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Negation is its own inverse, so converting back applies it again: false becomes true
            // when shown and turns back into false when written back.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
