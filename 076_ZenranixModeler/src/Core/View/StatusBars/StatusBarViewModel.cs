/*
 * View model behind the status bar. It mirrors the main window's status and keeps a language list
 * in step with the open project. The constructor subscribes to window status, language-setting and
 * project events, then reads the current status once. Project open, structure changes and edits to
 * the settings document all lead to UpdateLanguages. That method syncs the Languages collection
 * and then reselects the current language. Setting CurrentLanguage writes the choice back to the
 * modeler settings for the open project.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Zenranix.Modeler.Common.ObleVio.BestPracticeBot;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    public class StatusBarViewModel : ViewModel
    {
        private static readonly LocalizableString standbyText = "Ready";

        private readonly IMainWindowManager mainWindowManager;
        private readonly IModelerSettingsManager modelerSettingsManager;

        private readonly IBestPracticeBotCancellationNotifier bestPracticeBotCancellationNotifier;

        public IVersionControlViewModel CurrentBranchStatusViewModel { get; }
        public LocalizableString StatusText
        {
            get => statusText;
            // Blank or whitespace-only text is replaced with the standby text, so an empty status
            // shows "Ready" instead.
            private set => SetField(ref statusText, value.Trim().IsEmpty ? standbyText : value);
        }
        public bool ShowCancelButton
        {
            get => showCancelButton;
            private set => SetField(ref showCancelButton, value);
        }

        public LanguageViewModel CurrentLanguage
        {
            get => currentLanguage;
            set
            {
                // Persists only when the value actually changed, a project is open and the new
                // value is not null. As a result, clearing the selection on project close writes
                // nothing.
                if (SetField(ref currentLanguage, value) && project != null && currentLanguage is not null)
                {
                    modelerSettingsManager.Settings.SetCurrentLanguageCode(project, currentLanguage.Code);
                }
            }
        }

        public bool ProgressVisible
        {
            get => progressVisible;
            private set
            {
                // ProgressIndeterminate is derived from ProgressVisible, so its change is
                // announced here to make bindings on it refresh.
                if (SetField(ref progressVisible, value))
                {
                    OnPropertyChanged(nameof(ProgressIndeterminate));
                }
            }
        }
        public bool ProgressIndeterminate => ProgressVisible;

        public bool LanguagesVisible
        {
            get => languagesVisible;
            private set => SetField(ref languagesVisible, value);
        }
        /// <summary>
        /// Serves as the drop-down's data store. Items are inserted and removed in place rather
        /// than the collection being replaced, so the bound list follows each change.
        /// </summary>
        public ObservableCollection<LanguageViewModel> Languages { get; } = [];

        private LocalizableString statusText;
        private LanguageViewModel currentLanguage;
        private bool progressVisible;
        private bool languagesVisible;
        private bool showCancelButton;
        private IProject project;

        public StatusBarViewModel(
            IMainWindowManager mainWindowManager,
            IProjectManager projectManager,
            IModelerSettingsManager modelerSettingsManager,
            IBestPracticeBotCancellationNotifier bestPracticeBotCancellationNotifier,
            IVersionControlViewModel versionControlViewModel
            )
        {
            this.mainWindowManager = mainWindowManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.bestPracticeBotCancellationNotifier = bestPracticeBotCancellationNotifier;

            CurrentBranchStatusViewModel = versionControlViewModel;

            mainWindowManager.StatusChanged += UpdateStatusFromMainWindowManager;
            modelerSettingsManager.Settings.CurrentLanguageCodeChanged += UpdateCurrentLanguage;
            projectManager.ProjectOpened += OnProjectOpened;
            projectManager.ProjectClosed += OnProjectClosed;
            projectManager.ProjectDocumentContentsChanged += OnDocumentContentsChanged;
            projectManager.ProjectStructureChanged += UpdateLanguages;

            // Reads the status once so the bar reflects the window state that existed before any
            // StatusChanged event.
            UpdateStatusFromMainWindowManager();
        }

        public void CancelBestPracticeBotInspection()
        {
            bestPracticeBotCancellationNotifier.Notify(BestPracticeBotInspectionCancelledReason.Manual);
        }

        private void UpdateStatusFromMainWindowManager()
        {
            StatusText = mainWindowManager.StatusText;
            ProgressVisible = mainWindowManager.StatusShowProgress;
            ShowCancelButton = mainWindowManager.StatusShowCancelButton;
        }

        private void OnProjectOpened(IProject openedProject, bool isNew)
        {
            project = openedProject;
            UpdateLanguages();
            LanguagesVisible = true;
        }

        private void OnProjectClosed(IProject closedProject, bool applicationIsClosing)
        {
            // While the whole application is closing, the language state is left untouched.
            if (applicationIsClosing)
            {
                return;
            }

            project = null;
            Languages.Clear();
            // The project is already null here, so this setter does not persist the cleared
            // selection.
            CurrentLanguage = null;
            LanguagesVisible = false;
        }

        private void OnDocumentContentsChanged(DocumentContentsChangedEventArgs args)
        {
            if (args.Document is IProjectSettings)
            {
                UpdateLanguages();
            }
        }

        private void UpdateLanguages()
        {
            // This is null when no project is open, and then nothing changes.
            var settingsLanguages = project?.Settings.LanguageSettings.Languages;
            if (settingsLanguages == null)
            {
                return;
            }

            var removeLanguages = Languages.Where(l => !settingsLanguages.Any(sl => sl.DescriptionAndDefault.Equals(l.Code, StringComparison.Ordinal))).ToList();
            if (removeLanguages.Count > 0)
            {
                Languages.RemoveMany(removeLanguages);
            }

            // The insertion pass runs only when the counts differ. Each settings language missing
            // by Code is inserted at its settings index. For example, with settings [en, nl, de]
            // and a list of [en, de], nl is missing at index 1 and is inserted there, giving [en,
            // nl, de].
            if (Languages.Count != settingsLanguages.Count)
            {
                for (var insertIndex = 0; insertIndex < settingsLanguages.Count; insertIndex++)
                {
                    var settingsLanguage = settingsLanguages[insertIndex];
                    if (!Languages.Any(l => l.Code.Equals(settingsLanguage.Code, StringComparison.Ordinal)))
                    {
                        Languages.Insert(insertIndex, new LanguageViewModel(settingsLanguage.DescriptionAndDefault, settingsLanguage.Code));
                    }
                }
            }

            // After syncing, reselects using the language code stored for this project in the
            // modeler settings.
            UpdateCurrentLanguage(modelerSettingsManager.Settings.GetCurrentLanguageCode(project));
        }

        /// <summary>
        /// Also handles CurrentLanguageCodeChanged, and does nothing while no project is open.
        /// </summary>
        private void UpdateCurrentLanguage(string code)
        {
            var settings = project?.Settings.LanguageSettings;
            if (settings == null)
            {
                return;
            }

            // Falls back to the project's default language code when the given code is not listed.
            // If neither code matches, CurrentLanguage becomes null.
            CurrentLanguage = Languages.FirstOrDefault(l => l.Code == code) ?? Languages.FirstOrDefault(l => l.Code == settings.DefaultLanguageCode);
        }
    }
}
