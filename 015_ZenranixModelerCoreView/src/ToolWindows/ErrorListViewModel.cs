/*
 * Holds the error list state: the filtered problems, the count for each severity, the selected
 * problem and the four display flags, which are kept in modelerSettingsManager.Settings. It
 * listens to the background checker starting and stopping, to the model's problem and
 * active-document changes, and to requests from the active problems manager. When those fire it
 * passes the checker's current problems to model.FilterProblems and publishes the result. The
 * error count also drives the tool window badge. Next, previous and focus requests are raised as
 * events for subscribers to handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Core.Gui;
using static Zenranix.Modeler.Core.View.ToolWindows.ToolWindowContentViewModelBase;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ErrorListViewModel : ToolWindowContentViewModelBase
    {

        private readonly IErrorListModel model;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IBackgroundChecker backgroundChecker;
        private readonly IBackgroundCheckerUI backgroundCheckerUI;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IMainWindowManager mainWindowManager;
        private readonly IActiveProblemsManager activeProblemsManager;

        private int errorCount = 0;
        private int deprecationCount = 0;
        private int warningCount = 0;
        private int suppressedCount = 0;
        private ProblemViewModel selectedProblem;

        /// <summary>
        /// A single list instance that is cleared and refilled on every filter. The ShownProblems
        /// reference never changes, only its contents.
        /// </summary>
        private readonly List<ProblemViewModel> shownProblems = new List<ProblemViewModel>();

        /// <summary>
        /// ?.Invoke makes these events do nothing when there are no subscribers.
        /// </summary>
        public event Action NextProblemRequested;
        public event Action PreviousProblemRequested;
        internal event Action FocusRequested;

        public ErrorListViewModel(IModelerSettingsManager modelerSettingsManager, IBackgroundChecker backgroundChecker, IBackgroundCheckerUI backgroundCheckerUI, IGuiThreadExecutor guiThreadExecutor,
            IMainWindowManager mainWindowManager, IActiveProblemsManager activeProblemsManager, IErrorListModel model)
        {

            this.modelerSettingsManager = modelerSettingsManager;
            this.backgroundChecker = backgroundChecker;
            this.backgroundCheckerUI = backgroundCheckerUI;
            this.guiThreadExecutor = guiThreadExecutor;
            this.mainWindowManager = mainWindowManager;
            this.activeProblemsManager = activeProblemsManager;
            this.model = model;
            SetupEvents();
        }

        public IEnumerable<ProblemViewModel> ShownProblems
        {
            get => shownProblems;
            private set
            {
                shownProblems.Clear();
                shownProblems.AddRange(value);
                OnPropertyChanged(nameof(ShownProblems));
            }
        }

        public int ErrorCount
        {
            get => errorCount;
            // Unlike the other counts, this setter also refreshes the badge every time it is set.
            // For example, 3 errors gives badge severity High and 0 errors gives Normal.
            private set
            {
                errorCount = value;
                var severity = errorCount > 0 ? ToolWindowBadgeSeverity.High : ToolWindowBadgeSeverity.Normal;
                UpdateBadge(true, errorCount, severity);
                OnPropertyChanged(nameof(ErrorCount));
            }
        }

        public ProblemViewModel SelectedProblem
        {
            get => selectedProblem;
            set => SetField(ref selectedProblem, value);
        }

        public int DeprecationCount
        {
            get => deprecationCount;
            private set => SetField(ref deprecationCount, value);
        }

        public int WarningCount
        {
            get => warningCount;
            private set => SetField(ref warningCount, value);
        }

        public int SuppressedCount
        {
            get => suppressedCount;
            private set => SetField(ref suppressedCount, value);
        }

        #region Toolbar properties

        /// <summary>
        /// The display flags have no backing field of their own and read and write the settings
        /// object directly. Each setter filters again before it raises the property change, so
        /// listeners already see the updated list and counts.
        /// </summary>
        public bool ShowErrors
        {
            get => modelerSettingsManager.Settings.ShowErrors;
            set
            {
                modelerSettingsManager.Settings.ShowErrors = value;
                FilterProblems();
                OnPropertyChanged(nameof(ShowErrors));
            }
        }

        public bool ShowDeprecations
        {
            get => modelerSettingsManager.Settings.ShowDeprecations;
            set
            {
                modelerSettingsManager.Settings.ShowDeprecations = value;
                FilterProblems();
                OnPropertyChanged(nameof(ShowDeprecations));
            }
        }

        public bool ShowWarnings
        {
            get => modelerSettingsManager.Settings.ShowWarnings;
            set
            {
                modelerSettingsManager.Settings.ShowWarnings = value;
                FilterProblems();
                OnPropertyChanged(nameof(ShowWarnings));
            }
        }

        public bool LimitToCurrentTab
        {
            get => modelerSettingsManager.Settings.LimitToCurrentTab;
            set
            {
                modelerSettingsManager.Settings.LimitToCurrentTab = value;
                FilterProblems();
                OnPropertyChanged(nameof(LimitToCurrentTab));
            }
        }

        #endregion

        #region Context menu properties & methods

        public void NextProblem()
        {
            // The tool window is activated before the event is raised, so the handler runs against
            // a window that is already active.
            ToolWindowViewModel.IsActive = true;
            NextProblemRequested?.Invoke();
        }

        public void PreviousProblem()
        {
            ToolWindowViewModel.IsActive = true;
            PreviousProblemRequested?.Invoke();
        }
        #endregion

        public void CheckForProblems()
        {
            backgroundCheckerUI.Check();
        }

        private void FilterProblems()
        {
            // The checker's problems are read at call time, so every filter works on the latest
            // check results.
            ErrorFilterInfo info = model.FilterProblems(backgroundChecker.Problems, ShowErrors, ShowWarnings, ShowDeprecations, LimitToCurrentTab);

            ShownProblems = info.FilteredProblems;
            // ErrorCount is set on every filter pass, which also refreshes the badge even when the
            // count has not changed.
            ErrorCount = info.ErrorCount;
            WarningCount = info.WarningCount;
            SuppressedCount = info.SuppressionCount;
            DeprecationCount = info.DeprecationCount;
        }

        public void EditSuppressions()
        {
            model.EditSuppressions();
        }

        public IReadOnlyCollection<Controls.Menus.MenuItemModel> BuildContextMenuForProblem()
        {
            return model.BuildContextMenuForProblem(SelectedProblem);
        }

        private void UpdateStatus(bool isBusy)
        {
            // Marshals the update onto the GUI thread, since the checker events may arrive on
            // another thread. The status text is "Checking for errors…" while busy and empty
            // afterwards.
            guiThreadExecutor.Execute(() =>
            {
                mainWindowManager.IsBusy = isBusy;
                mainWindowManager.StatusText = isBusy ? "Checking for errors…" : string.Empty;
            });
        }
        /// <summary>
        /// Shared by CheckStopped and the model's ProblemsChanged. It does nothing while
        /// ToolWindowViewModel is null; otherwise it clears the busy status and filters again on
        /// the GUI thread.
        /// </summary>
        private void OnProblemsChanged()
        {
            if (ToolWindowViewModel == null)
            {
                return;
            }
            UpdateStatus(false);
            guiThreadExecutor.Execute(() => FilterProblems());
        }

        private void SetupEvents()
        {
            // A check that starts only sets the busy status. The list is filtered again only when
            // the check stops.
            backgroundChecker.CheckStarted += () =>
            {
                if (ToolWindowViewModel == null)
                {
                    return;
                }

                UpdateStatus(true);
            };
            backgroundChecker.CheckStopped += OnProblemsChanged;
            model.ProblemsChanged += OnProblemsChanged;
            // A change of active tab matters only when the list is limited to the current tab.
            // Otherwise the filtered result would not change.
            model.ActiveDocumentChanged += () =>
            {
                if (ToolWindowViewModel == null)
                {
                    return;
                }
                if (LimitToCurrentTab)
                {
                    FilterProblems();
                }
            };
            activeProblemsManager.ShowProblemsRequested += GoToFirstProblemFor;
        }

        private void GoToFirstProblemFor(IDocumentObject element)
        {
            // Searches only problems that are already shown, so filtered-out problems are never
            // selected. Deprecations are skipped and errors are ranked before warnings. OrderBy
            // keeps the original order within each group, so if a warning at position 0 and an
            // error at position 2 both point at the element, the error is chosen. If nothing
            // matches, nothing happens.
            var problem = ShownProblems
                .Where(pvm => pvm.Severity != ProblemSeverity.Deprecation)
                .Where(pvm => pvm.FilteredLocations.Any(loc => loc.Object.Equals(element)))
                .OrderBy(pvm => pvm.Severity == ProblemSeverity.Error ? 0 : 1)// Give priority to errors
                .FirstOrDefault();
            if (problem != null)
            {
                ToolWindowViewModel.IsActive = true;
                SelectedProblem = problem;
                Focus();
            }
        }
        private void Focus()
        {
            FocusRequested?.Invoke();
        }
    }
}
