/*
 * View model for the project selector form. It holds the app list, the selected app and the search
 * text, plus display values such as the version string.
 */
using Eto;

using Zenranix.Common;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.VersionControl;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public class ProjectSelectorFormViewModel : ViewModel
    {
        private readonly IVersionControlManager versionControlManager;
        private ProjectSelectorAppInfo selectedApp;
        private string searchText;

        public ProjectSelectorFormViewModel(IVersionControlManager versionControlManager)
        {
            this.versionControlManager = versionControlManager;
            Apps = new ExtendedObservableCollection<ProjectSelectorAppInfo>();
        }

        public ExtendedObservableCollection<ProjectSelectorAppInfo> Apps { get; }
        
        [UsedImplicitly]
        public ProjectSelectorAppInfo SelectedApp
        {
            get => selectedApp;
            set
            {
                // IsAppSelected is derived from SelectedApp, so its change is raised only when
                // SetField reports that the selection actually changed.
                if (SetField(ref selectedApp, value))
                {
                    OnPropertyChanged(nameof(IsAppSelected));
                }
            }
        }

        public bool IsAppSelected => SelectedApp != null;
        /// <summary>
        /// Read from the version control manager on every access; no change notification is raised
        /// for it.
        /// </summary>
        public bool IsPrivateVersionControlEnabled => versionControlManager.IsPrivateVersionControlEnabled();

        public string ZenranixVersion { get; set; }

        [UsedImplicitly]
        public string SearchText
        {
            get => searchText;
            set => SetField(ref searchText, value);
        }
    }
}
