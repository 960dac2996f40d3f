/*
 * Binding source for the GitHub part of an app's details. SetGitHubInfo copies a GitHubInfo into
 * properties that bindings can only read. It raises PropertyChanged for each property so WPF
 * refreshes the bound controls. The constructor passes null, so the tab starts hidden.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using Zenranix.Common;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStore.Windows.Controls
{
    public sealed class AppDetailsDataContext : INotifyPropertyChanged
    {
        public AppDetailsDataContext()
        {
            SetGitHubInfo(null);
        }

        public Visibility GitHubTabVisible { get; private set; }
        public string RepositoryFullName { get; private set; }
        public string RepositoryUrl { get; private set; }
        public Visibility HasReleaseUrl { get; private set; }
        public string ReleaseTagName { get; private set; }
        public string ReleaseUrl { get; private set; }


        public void SetGitHubInfo(GitHubInfo info)
        {
            // Hidden, unlike Collapsed, keeps the tab's layout space.
            GitHubTabVisible = info != null ? Visibility.Visible : Visibility.Hidden;
            OnPropertyChanged(nameof(GitHubTabVisible));

            // With null, only the tab visibility changes; repository and release values from an
            // earlier call stay in the properties.
            if (info != null)
            {
                RepositoryFullName = info.RepositoryFullName;
                OnPropertyChanged(nameof(RepositoryFullName));

                RepositoryUrl = info.RepositoryUrl;
                OnPropertyChanged(nameof(RepositoryUrl));


                // Turns the bool into a Visibility so XAML can bind it with no converter.
                HasReleaseUrl = info.HasReleaseUrl ? Visibility.Visible : Visibility.Hidden;
                OnPropertyChanged(nameof(HasReleaseUrl));

                ReleaseTagName = info.ReleaseTagName;
                OnPropertyChanged(nameof(ReleaseTagName));

                ReleaseUrl = info.ReleaseUrl;
                OnPropertyChanged(nameof(ReleaseUrl));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
