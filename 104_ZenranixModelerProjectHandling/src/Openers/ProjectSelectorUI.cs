/*
 * Drives the project selector dialog. It builds the app list from recent local projects and the
 * connector's remote projects, filters that list by search text and reacts to the form's buttons.
 * The form and view model exist only when the EnableProjectSelector option is given. The full list
 * is cached in applications and rebuilt on refresh or when the connector reports changed projects;
 * searching filters the cache without fetching again. Each open or import path closes the form
 * only when it reports success, so a failed attempt leaves the selector up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Eto.Drawing;
using Eto.Forms;

using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ProjectHandling.Checkout;
using Zenranix.Modeler.ProjectHandling.Packages;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.Openers
{
    [Service]
    public class ProjectSelectorUI : IProjectSelectorUI
    {
        private readonly IAppDescriptionProvider appDescriptionProvider;
        private readonly IModelerSettingsManager settingsManager;
        private readonly IProjectOpenerUI projectOpenerUI;
        private readonly ISprintrConnector sprintrConnector;
        private readonly ISignInManager signInManager;
        private readonly IDialogs dialogs;
        private readonly IProjectPackageImporterUI projectPackageImporterUI;
        private readonly IProjectCheckouterUI projectCheckouterUI;
        private readonly ProjectSelectorFormViewModel viewModel;
        private readonly ProjectSelectorForm form;
        /// <summary>
        /// Full unfiltered app list; search results are taken from it, never from viewModel.Apps.
        /// </summary>
        private IList<ProjectSelectorAppInfo> applications;

        public ProjectSelectorUI(IAppDescriptionProvider appDescriptionProvider,
            IModelerSettingsManager settingsManager, IProjectOpenerUI projectOpenerUI,
            IModelerVersionProvider modelerVersionProvider, ISprintrConnector sprintrConnector,
            ISignInManager signInManager, IDialogs dialogs,
            IProjectPackageImporterUI projectPackageImporterUI, IProjectCheckouterUI projectCheckouterUI,
            IVersionControlManager versionControlManager, IUrlOpener urlOpener, IOptionProvider optionProvider,
            IConfigurationProvider configurationProvider)
        {
            this.appDescriptionProvider = appDescriptionProvider;
            this.settingsManager = settingsManager;
            this.projectOpenerUI = projectOpenerUI;
            this.sprintrConnector = sprintrConnector;
            this.signInManager = signInManager;
            this.dialogs = dialogs;
            this.projectPackageImporterUI = projectPackageImporterUI;
            this.projectCheckouterUI = projectCheckouterUI;
            // Without this option, viewModel and form stay null and no handlers or connector
            // events are wired.
            if (optionProvider.Options.IsOptionSpecified<EnableProjectSelector>())
            {
                var version = modelerVersionProvider.GetDisplayVersion();
                viewModel = new ProjectSelectorFormViewModel(versionControlManager)
                {
                    ZenranixVersion = $"Version {version}"
                };
                applications = new List<ProjectSelectorAppInfo>();
                form = new ProjectSelectorForm(viewModel);
                form.OnProjectSelected = OnProjectSelected;
                form.OnSearchTextChanged = OnSearchTextChanged;
                form.OnOpenLocalAppClicked = OnOpenLocalAppClicked;
                form.OnOpenPrivateAppClicked = OnOpenPrivateAppClicked;
                form.OnImportAppPackageClicked = OnImportAppPackageClicked;
                form.OnDownloadStudioProClicked = () =>
                {
                    // Both download links are read from configuration settings by key.
                    urlOpener.OpenUrl(configurationProvider.GetSetting("DownloadLatestStudioProUrl"));
                };
                form.OnGoToVersionArchiveClicked = () =>
                {
                    urlOpener.OpenUrl(configurationProvider.GetSetting("VersionArchiveUrl"));
                };
                // Connector project updates rebuild the list through OnProjectsChanged.
                sprintrConnector.ProjectsChanged += OnProjectsChanged;
            }
        }

        /// <summary>
        /// Write-only pass-through to the form; the value is ignored when the form was not created.
        /// </summary>
        public Action OnNewAppClicked
        {
            set
            {
                if (form != null)
                    form.OnNewAppClicked = value;
            }
        }

        public Action OnExit
        {
            set
            {
                if (form != null)
                    form.OnExit = value;
            }
        }

        private IList<ProjectSelectorAppInfo> GetLocalApps()
        {
            // One entry per recent project path. The remote project for that path, which may be
            // null, supplies the icon, and the description is built from disk with "Local" passed
            // in.
            return settingsManager.Settings.GetRecentProjects()
                .Select(appPath =>
                {
                    var sprintrProject = sprintrConnector.GetSprintrProject(appPath);
                    var appDescription = appDescriptionProvider.GetOnDiskAppDescription(appPath, "Local");
                    return AppInfoFromAppDescription(appDescription, sprintrProject);
                }).ToList();
        }

        private IList<ProjectSelectorAppInfo> GetSprintrApps()
        {
            // One entry per project the connector currently holds, each with a description built
            // from the online project.
            return sprintrConnector.Projects.Select(project =>
            {
                var appDescription = appDescriptionProvider.GetOnlineAppDescription(project);
                return AppInfoFromAppDescription(appDescription, project);
            }).ToList();
        }

        private IList<ProjectSelectorAppInfo> GetAllApps()
        {
            // Two apps count as equal when their SprintrProjectId values match.
            var distinctBySprintrId =
                new GenericEqualityComparer<ProjectSelectorAppInfo>((x, y) => x.SprintrProjectId == y.SprintrProjectId);
            var localApps = GetLocalApps();
            // Local apps come first, and a remote app is dropped when a local app has the same
            // SprintrProjectId. For example, local IDs A and B with remote IDs B and C give A, B,
            // C, where B is the disk entry.
            var nonLocalApps = GetSprintrApps().Except(localApps, distinctBySprintrId);
            
            return localApps.Concat(nonLocalApps).ToList();
        }

        private static ProjectSelectorAppInfo AppInfoFromAppDescription(AppDescription appDescription,
            ISprintrProject project)
        {
            var image = GetImageSource(project);
            return new ProjectSelectorAppInfo()
            {
                Name = appDescription.Name,
                BranchName = appDescription.BranchName,
                IsDiskProject = appDescription.IsDiskProject,
                ProjectFilePath = appDescription.ProjectFilePath,
                SprintrProjectId = appDescription.SprintrProjectId,
                VersionControlSystem = appDescription.VersionControlSystem,
                ProjectIcon = image
            };
        }

        private static Image GetImageSource(ISprintrProject sprintrProject)
        {
            // A null remote project or an empty Base64Image falls back to the default app image.
            if (sprintrProject == null || String.IsNullOrEmpty(sprintrProject.Base64Image))
            {
                return Theming.Images.DefaultAppImage;
            }

            return EtoImageUtil.FromBase64String(sprintrProject.Base64Image);
        }

        private void OnProjectsChanged()
        {
            // The cache is rebuilt first, then the current search text is reapplied so that an
            // active filter survives the update.
            RefreshApplicationCache();
            OnSearchTextChanged(viewModel.SearchText);
        }

        private void RefreshApplicationCache()
        {
            applications = GetAllApps();
            UpdateAppList(applications);
        }

        private void UpdateAppList(IEnumerable<ProjectSelectorAppInfo> apps)
        {
            // The loading indicator stays shown while the observable collection is cleared and
            // refilled.
            form.ShowLoading();
            viewModel.Apps.Clear();
            viewModel.Apps.AddRange(apps);
            form.HideLoading();
        }

        private void OpenFileDialog(Action<string> dialogAction, string dialogTitle, string fileFilterExpression)
        {
            var filePath = dialogs.OpenFile(dialogTitle, fileFilterExpression);
            // A null or empty path ends here without running the action.
            if (string.IsNullOrEmpty(filePath))
            {
                return;
            }

            try
            {
                // Any exception from the action becomes an error dialog with its message, and the
                // selector stays open.
                dialogAction.Invoke(filePath);
            }
            catch (Exception e)
            {
                dialogs.Error(e.Message);
            }
        }

        private void ImportProject(string filePath)
        {
            // The package file name without its extension becomes the name, so Shop.mpk gives
            // Shop; the form closes only on Success.
            if (projectPackageImporterUI.Import(filePath, System.IO.Path.GetFileNameWithoutExtension(filePath), false,
                    @"Import App Package From File") ==
                ImportPackageStatus.Success)
            {
                form.CloseWithoutExit();
            }
        }

        private void OnImportAppPackageClicked()
        {
            OpenFileDialog(ImportProject, @"Import App Package", @"Zenranix Package Files (*.mpk)|*.mpk|All Files (*.*)|*.*");
        }

        private void OnOpenLocalAppClicked()
        {
            OpenFileDialog(filePath =>
            {
                // Package files chosen here go to the import path instead of being opened.
                if (FilePathHelper.IsMpkFile(filePath))
                {
                    ImportProject(filePath);
                    return;
                }

                if (projectOpenerUI.OpenFileProject(filePath).Status == OpenProjectStatus.Success)
                {
                    form.CloseWithoutExit();
                }
            }, @"Open App", @"Zenranix Project Files (*.mpr;*.mpk)|*.mpr;*.mpk|All Files (*.*)|*.*");
        }

        private void OnOpenPrivateAppClicked()
        {
            // The directory is opened and the form closed only when the private checkout returns
            // one; a cancelled or failed checkout leaves the form open.
            projectCheckouterUI.CheckoutPrivateProject().Do(location =>
            {
                projectOpenerUI.OpenProject(location);
                form.CloseWithoutExit();
            });
        }

        private void OnSearchTextChanged(string searchText)
        {
            // Null or empty text shows the whole cache; otherwise only apps whose Name passes
            // ContainsIgnoreCase are kept.
            var apps = !string.IsNullOrEmpty(searchText)
                ? applications.Where(a => a.Name.ContainsIgnoreCase(searchText))
                : applications;
            UpdateAppList(apps);
        }

        private void RefreshAppList()
        {
            form.ShowLoading();
            // For a signed-in user a remote refresh is started, and the list is rebuilt later in
            // OnProjectsChanged when the connector raises ProjectsChanged, not here.
            if (signInManager.IsUserSignedIn)
            {
                sprintrConnector.RefreshProjectsAsync(ex =>
                {
                    // Agreeing to retry hides the indicator and starts the whole refresh again,
                    // which shows it once more.
                    if (dialogs.AskWarning(@"Error occured while trying to fetch remote projects. Do you want to retry?"))
                    {
                        form.HideLoading();
                        RefreshAppList();
                    }
                });
                return;
            }

            // When the user is signed out, only the cache is rebuilt, from recent projects and the
            // connector's current Projects.
            RefreshApplicationCache();
        }
        
        private void OnProjectSelected(ProjectSelectorAppInfo appInfo)
        {
            OpenProjectStatus status;
            // Disk projects open by file path and the others by their SprintrProjectId; the form
            // closes only on Success.
            if (appInfo.IsDiskProject)
            {
                status = projectOpenerUI.OpenFileProject(appInfo.ProjectFilePath).Status;
            }
            else
            {
                status = projectOpenerUI.OpenSprintrProject(appInfo.SprintrProjectId);
            }

            if (status == OpenProjectStatus.Success)
            {
                form.CloseWithoutExit();
            }
        }
        
        public void ShowProjectSelectorForm()
        {
            // RefreshAppList runs before ShowDialog, so the list is already being filled as the
            // dialog opens.
            RefreshAppList();
            form.ShowDialog();
        }

        public void CloseWithoutExit()
        {
            form.CloseWithoutExit();
        }
    }
}
