/*
 * Holds the GitHub fields that the app details page binds to, and raises PropertyChanged for each
 * one it sets. Passing null to SetGitHubInfo, as the constructor does, hides the tab and leaves
 * the other fields unchanged. A non-null info shows the tab and copies the repository and release
 * values.
 */
using System.ComponentModel;
using System.Windows;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WindowsShell
{
    public sealed class AppDetailsDataContext : INotifyPropertyChanged
    {
        public AppDetailsDataContext()
        {
            this.SetGitHubInfo(null);
        }

        public void SetGitHubInfo(GitHubInfo info)
        {
            // Hidden rather than Collapsed keeps the tab's layout space while it is invisible.
            this.GitHubTabVisible = info != null ? Visibility.Visible : Visibility.Hidden;
            this.OnPropertyChanged("GitHubTabVisible");

            if (info != null)
            {
                this.RepositoryFullName = info.RepositoryFullName;
                this.OnPropertyChanged("RepositoryFullName");

                this.RepositoryUrl = info.RepositoryUrl;
                this.OnPropertyChanged("RepositoryUrl");

                // The release link's visibility comes from the info's HasReleaseUrl flag, not from
                // whether ReleaseUrl holds a value.
                this.HasReleaseUrl = info.HasReleaseUrl ? Visibility.Visible : Visibility.Hidden;
                this.OnPropertyChanged("HasReleaseUrl");

                this.ReleaseTagName = info.ReleaseTagName;
                this.OnPropertyChanged("ReleaseTagName");

                this.ReleaseUrl = info.ReleaseUrl;
                this.OnPropertyChanged("ReleaseUrl");
            }
        }

        public Visibility GitHubTabVisible { get; private set; }

        public string RepositoryFullName { get; private set; }

        public string RepositoryUrl { get; private set; }

        public Visibility HasReleaseUrl { get; private set; }

        public string ReleaseTagName { get; private set; }

        public string ReleaseUrl { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null dereference.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
