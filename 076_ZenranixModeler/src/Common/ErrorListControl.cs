/*
 * Shows the results of the background model check as a filterable grid docked in the modeler, and
 * lets the user add warning suppression rules from it. When the checker stops, its problem set is
 * stored, and UpdateUI rebuilds the visible rows on the GUI thread. UpdateUI applies the
 * current-tab filter, then the project's suppression rules, then the per-severity toggle buttons,
 * and refreshes the counts. Suppressions added from the context menu or from the rules window go
 * through the same save path. That path replaces the project's rule list, sends analytics events
 * for each rule that is new, and persists the user settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common.Suppressions;
using Zenranix.Modeler.Common.Suppressions.Analytics;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Common
{
	public class ErrorListControl : ModelerDockControl, IErrorListControl
	{
		private const string ELLIPSIS = "…";
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IBackgroundCheckerUI backgroundCheckerUI;
		private readonly IMainWindowManager mainWindowManager;
		private readonly IBackgroundChecker backgroundChecker;
		private readonly IHelpPageOpener helpPageOpener;
		private readonly IDialogs messageDialogs;
		private readonly ISuppressionListFormFactory suppressionListFactory;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly IProjectUserSettingsManager projectUserSettingsManager;
		private readonly IProjectManager projectManager;
		/// <summary>
		/// Rows the grid reads through dr; UpdateUI clears and refills this list on every refresh.
		/// </summary>
		private readonly List<ProblemViewModel> shownProblems;
		/// <summary>
		/// Result of the last finished check; null means no result yet or that the project was
		/// closed, and then the tab title shows no count.
		/// </summary>
		private IProblems latestProblems;
		private IContainer components;
		private ToolStripEx messagesToolbar;
		private ToolStripButton btnShowErrors;
		private ToolStripButton btnShowWarnings;
		private ToolStripButton btnSuppressWarningsConfig;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripButton btnLimitToCurrentTab;
		private Grid grdMessages;
		private ToolStripButton btnCheckNow;
		private ToolStripButton btnShowDeprecations;

		public ErrorListControl()
		{
			InitializeComponent();

			btnShowErrors.Image = Icons.Error;
			btnShowDeprecations.Image = Icons.Deprecation;
			btnShowWarnings.Image = Icons.Warning;
			btnSuppressWarningsConfig.Image = Icons.WarningSuppression;
			btnCheckNow.Image = Icons.Check;
			btnLimitToCurrentTab.Image = Icons.Page;
			// Without an initialized core the control keeps only its designer layout and icons;
			// services, saved toggle states and event subscriptions are left unset.
			if (!ModelerCore.IsInitialized) return;
			guiThreadExecutor = ServiceLocator.Resolve<IGuiThreadExecutor>();
			mainWindowManager = ServiceLocator.Resolve<IMainWindowManager>();
			backgroundCheckerUI = ServiceLocator.Resolve<IBackgroundCheckerUI>();
			backgroundChecker = ServiceLocator.Resolve<IBackgroundChecker>();
			helpPageOpener = ServiceLocator.Resolve<IHelpPageOpener>();
			messageDialogs = ServiceLocator.Resolve<IDialogs>();
			suppressionListFactory = ServiceLocator.Resolve<ISuppressionListFormFactory>();
			analyticsEventManager = ServiceLocator.Resolve<IAnalyticsEventManager>();
			projectUserSettingsManager = ServiceLocator.Resolve<ProjectUserSettingsManager>();
			projectManager = ServiceLocator.Resolve<IProjectManager>();
			latestProblems = null;
			shownProblems = new List<ProblemViewModel>();
			// These assignments overwrite the designer defaults with the saved toggle states
			// before the first refresh.
			btnShowErrors.Checked = ModelerGui.Instance.Settings.ShowErrors;
			btnShowWarnings.Checked = ModelerGui.Instance.Settings.ShowWarnings;
			btnShowDeprecations.Checked = ModelerGui.Instance.Settings.ShowDeprecations;
			btnLimitToCurrentTab.Checked = ModelerGui.Instance.Settings.LimitToCurrentTab;
			backgroundChecker.CheckStarted += OnCheckStarted;
			backgroundChecker.CheckStopped += OnCheckStopped;
			InitGrid();
			ServiceLocator.Resolve<IActiveProblemsManager>().ShowProblemsRequested += GoToFirstProblemFor;
		}

		/// <summary>
		/// Fetches the rules for the open project on each call, so every caller sees changes made
		/// by an earlier save.
		/// </summary>
		private SuppressionRules GetSuppressionRules()
		{
			return projectUserSettingsManager.GetPart<SuppressionRules>(projectManager.Project);
		}

		public void NextError()
		{
			DockControlContainer.ActivateDock(this);
			// Moves the selection one row and triggers the grid's default action for it;
			// PreviousError does the same in the other direction.
			grdMessages.SelectNextRow();
			grdMessages.PressDefaultButton();
		}

		public void PreviousError()
		{
			DockControlContainer.ActivateDock(this);
			grdMessages.SelectPreviousRow();
			grdMessages.PressDefaultButton();
		}

		private void OnCheckStarted()
		{
			guiThreadExecutor.Execute(() => UpdateStatusBar(true));
		}

		private void OnCheckStopped()
		{
			// The problem set is captured before marshaling, so the GUI-thread delegate rebuilds
			// from the result of the check that just stopped.
			latestProblems = backgroundChecker.Problems;

			guiThreadExecutor.Execute(delegate
			{
				UpdateStatusBar(false);
				UpdateUI();
			});
		}

		private void InitGrid()
		{
			grdMessages.Init<ProblemViewModel>(dr, ds);
		}

		/// <summary>
		/// Returns the click action for the error-code link column, or null when the problem has no
		/// documentation URL.
		/// </summary>
		private Action OpenDocUrl(ProblemViewModel problem)
		{
			if (HasErrorDocumentation(problem))
				return delegate { ShowErrorDocumentation(problem); };
			return null;
		}

		private void grid_ContextMenuShowing(ProblemViewModel problem, List<ToolStripItem> items)
		{
			// One "Go to" item per location that survives suppression filtering; suppressed
			// locations are not offered.
			var locationItems = problem.FilteredLocations.Select((location) =>
				new ToolStripMenuItem("Go to " + location, null, (s, e) => location.GoTo())
			).Cast<ToolStripItem>();
			items.AddRange(locationItems);
			if (!string.IsNullOrEmpty(problem.DetailsText))
			{
				ContextMenuGenerator.EnsureSeparator(items);
				items.Add(new ToolStripMenuItem("Show details…", null, (s, e) =>
				{
					messageDialogs.Info(problem.DetailsText);
				}));
			}

			string errorTypeText = problem.Severity.GetCaption().LowerCaseFirst();
			var readMoreItem = new ToolStripMenuItem(
				$"View documentation about {errorTypeText} {problem.ErrorCode}",
				null,
				(s, e) => ShowErrorDocumentation(problem)
			);
			// The documentation item is always added but is disabled when there is no URL, so the
			// menu layout stays the same for every problem.
			readMoreItem.Enabled = HasErrorDocumentation(problem);

			items.Add(readMoreItem);
			if (problem.Severity == ProblemSeverity.Warning)
			{
				items.Add(BuildWarningSuppressionMenuItems(problem));
			}
			// The problem itself can append its own items after the common ones.
			problem.OriginalProblem.GetToolStripItems(items);
		}

		/// <summary>
		/// Builds the "Suppress this warning" submenu: one entry per document location, one per
		/// distinct module, and one for the whole project.
		/// </summary>
		private ToolStripMenuItem BuildWarningSuppressionMenuItems(ProblemViewModel problem)
		{
			var suppressMenuItem = new ToolStripMenuItem("Suppress this warning");
			// Non-suppressable warnings still get the item, but it is disabled and has no submenu.
			if (!problem.IsSuppressable)
			{
				suppressMenuItem.Enabled = false;
				return suppressMenuItem;
			}
			var moduleOptionTexts = new List<string>();
			var documentOptions = new List<ToolStripItem>();
			var moduleOptions = new List<ToolStripItem>();
			ToolStripMenuItem projectOption = null;
			foreach (var location in problem.FilteredLocations.OfType<DocumentLocation> ())
			{
				var menu = new ToolStripMenuItem($@"For the document '{location.GetDocumentText()}'", null, (s, e) => OnClick_SuppressWarningsInDocument(location, problem));
				documentOptions.Add(menu);
				// Module entries are de-duplicated by module text: two documents in one module
				// give two document entries but only one module entry.
				if (location.Document?.GetModule() != null && !moduleOptionTexts.Contains(location.GetModuleText()))
				{
					moduleOptions.Add(new ToolStripMenuItem($@"For the module '{location.GetModuleText()}'", null, (s, e) => OnClick_SuppressWarningsInModule(location, problem)));
					moduleOptionTexts.Add(location.GetModuleText());
				}
				// The project entry is created only inside the loop, so it appears only when at
				// least one document location exists.
				projectOption = new ToolStripMenuItem("For the entire project", null, (s, e) => OnClick_SuppressWarningForProject(problem));
			}

			suppressMenuItem.DropDownItems.AddRange(documentOptions.ToArray());
			suppressMenuItem.DropDownItems.AddRange(moduleOptions.ToArray());
			if (projectOption != null)
			{
				suppressMenuItem.DropDownItems.Add(projectOption);
			}
			return suppressMenuItem;
		}

		/// <summary>
		/// A document-level rule records the module ID, the document ID and the error code.
		/// </summary>
		private void OnClick_SuppressWarningsInDocument(ILocation location, ProblemViewModel problem)
		{
			if (location is DocumentLocation documentLocation)
			{
				var newSuppression = new Suppression
				{
					ModuleID = documentLocation.Document?.GetModule()?.ID,
					DocumentID = documentLocation.Document?.ID,
					ErrorCodeFilter = problem.ErrorCode
				};
				AddWarningSuppression(newSuppression);
			}
		}

		/// <summary>
		/// Same as the document rule but without a document ID, so the rule covers every document
		/// of that module.
		/// </summary>
		private void OnClick_SuppressWarningsInModule(ILocation location, ProblemViewModel problem)
		{
			if (location is DocumentLocation documentLocation)
			{
				var newSuppression = new Suppression
				{
					ModuleID = documentLocation.Document?.GetModule()?.ID,
					ErrorCodeFilter = problem.ErrorCode
				};
				AddWarningSuppression(newSuppression);
			}
		}

		/// <summary>
		/// With only the error code set, the rule applies to that code anywhere in the project.
		/// </summary>
		private void OnClick_SuppressWarningForProject(ProblemViewModel problem)
		{
			var newSuppression = new Suppression
			{
				ErrorCodeFilter = problem.ErrorCode
			};
			AddWarningSuppression(newSuppression);
		}

		private void AddWarningSuppression(Suppression newSuppression)
		{
			// The prompt must run before saving: it clears ShowSuppressionInfo on the settings
			// object, and the save reads that flag back, so the message appears only once per
			// project.
			PromptWithSuppressionInfoOnce();
			SaveSuppressionRules(newSuppression, SuppressionSummarySource.ContextMenu);
			UpdateUI();
		}

		private void PromptWithSuppressionInfoOnce()
		{
			SuppressionRules suppressionRules = GetSuppressionRules();
			if (suppressionRules.ShowSuppressionInfo)
			{
				suppressionRules.ShowSuppressionInfo = false;
				messageDialogs.Info($@"A suppression rule has been added for that warning. To change how warnings are suppressed, click the '{btnSuppressWarningsConfig.Text}' button.");
			}
		}

		private static bool HasErrorDocumentation(ProblemViewModel problem)
		{
			return !string.IsNullOrEmpty(problem.DocsUrl);
		}

		private void ShowErrorDocumentation(ProblemViewModel problem)
		{
			string url = problem.DocsUrl;
			helpPageOpener.OpenHelpPage(url, null);
		}

		/// <summary>
		/// Only the current-tab filter depends on the active editor, so the list is refreshed only
		/// when that filter is on.
		/// </summary>
		protected override void ActiveEditorChanged(ITabbedEditor activeEditor)
		{
			if (btnLimitToCurrentTab.Checked)
			{
				UpdateUI();
			}
		}

		protected override void ProjectClosed(IProject project)
		{
			latestProblems = null;
			UpdateUI();
		}

		/// <summary>
		/// An empty status text clears the message once the check is done.
		/// </summary>
		private void UpdateStatusBar(bool isChecking)
		{
			mainWindowManager.StatusText = isChecking ? "Checking for errors…" : "";
			mainWindowManager.IsBusy = isChecking;
		}

		/// <summary>
		/// Rebuilds shownProblems from latestProblems and refreshes the toolbar counts and the tab
		/// title.
		/// </summary>
		private void UpdateUI()
		{
			bool limitToCurrentTab = btnLimitToCurrentTab.Checked;
			IDocument activeDocument = ModelerGui.Instance.GetActiveDocument();

			bool showErrors = btnShowErrors.Checked;
			bool showWarnings = btnShowWarnings.Checked;
			bool showDeprecations = btnShowDeprecations.Checked;

			int errorCount = 0;
			int warningCount = 0;
			int deprecationCount = 0;
			shownProblems.Clear();
			int countOfSuppressedWarnings = 0;

			if (latestProblems != null)
			{
				// With the tab limit on, a problem is kept if any of its document locations
				// belongs to the active document.
				var locallyFilteredProblems = latestProblems.GetAllProblems().Where((problem) => !limitToCurrentTab || problem.Locations.Any(l => l is DocumentLocation s && s.Document == activeDocument)).ToList();
				var suppressionChecker = new SuppressionChecker(GetSuppressionRules());
				var problemsForView = locallyFilteredProblems.Where(p => !suppressionChecker.IsSuppressed(p)).ToList();
				// Suppressed problems are counted before the severity split. For example, 10
				// problems in scope with 3 suppressed gives 3 in the Warnings button caption.
				countOfSuppressedWarnings = locallyFilteredProblems.Count - problemsForView.Count;
				foreach (var problem in problemsForView)
				{
					// Counts include categories whose toggle is off, so each button always shows
					// the full number even when its rows are hidden.
					switch (problem.Severity)
					{
						case ProblemSeverity.Error:
							errorCount++;
							if (showErrors)
								AddProblem(problem);
							break;
						case ProblemSeverity.Warning:
							warningCount++;
							if (showWarnings)
								AddProblem(problem);
							break;
						case ProblemSeverity.Deprecation:
							deprecationCount++;
							if (showDeprecations)
								AddProblem(problem);
							break;
					}
				}
			}
			SetCounts(errorCount, warningCount, deprecationCount, latestProblems != null, countOfSuppressedWarnings);
			grdMessages.Rebuild();
		}

		private void AddProblem(IProblemInfo problem)
		{
			// Each row gets the current rules, so its FilteredLocations reflect any suppression
			// saved just before the refresh.
			shownProblems.Add(new ProblemViewModel(problem, GetSuppressionRules(), latestProblems));
		}

		/// <summary>
		/// For example, 3 errors, 4 warnings and 2 suppressed give "3 Errors", "4 Warnings (2
		/// suppressed)" and the tab title "Errors (3)".
		/// </summary>
		private void SetCounts(int errorCount, int warningCount, int deprecationCount, bool includeCountsInDockTabText, int countOfSuppressedWarnings)
		{
			string suppressCountText = countOfSuppressedWarnings > 0 ? $" ({countOfSuppressedWarnings} suppressed)" : "";
			btnShowErrors.Text = $"{errorCount} Errors";
			btnShowWarnings.Text = $"{warningCount} Warnings{suppressCountText}";
			btnShowDeprecations.Text = $"{deprecationCount} Deprecations";
			SetTabTitle(includeCountsInDockTabText ? $"Errors ({errorCount})" : "Errors");
		}

		private void btnShowErrors_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already toggled Checked when Click fires, so the refresh and the
			// saved setting both use the new state.
			UpdateUI();
			ModelerGui.Instance.Settings.ShowErrors = btnShowErrors.Checked;
		}

		private void btnShowWarnings_Click(object sender, EventArgs e)
		{
			UpdateUI();
			ModelerGui.Instance.Settings.ShowWarnings = btnShowWarnings.Checked;
		}

		private void btnSuppressWarnings_Click(object sender, EventArgs e)
		{
			// A null result leaves the rules unchanged and skips the refresh.
			SuppressionRulesViewModel viewModel = suppressionListFactory.Show();
			if (viewModel != null)
			{
				SaveSuppressionRules(viewModel, SuppressionSummarySource.ConfigureSuppressionRulesWindow);
				UpdateUI();
			}
		}

		private void SaveSuppressionRules(Suppression newSuppression, SuppressionSummarySource source)
		{
			SuppressionRules settings = GetSuppressionRules();
			// The existing rules are copied into a list first, and the new rule is appended to
			// that copy.
			IEnumerable<Suppression> suppressions = settings.Suppressions.ToList().Concat(new[] {newSuppression});
			SaveSuppressionRules(settings.ShowSuppressionInfo, settings.SuppressAppStoreWarnings, suppressions, source);
		}

		private void SaveSuppressionRules(SuppressionRulesViewModel viewModel, SuppressionSummarySource source)
		{
			IEnumerable<Suppression> suppressions = viewModel.Suppressions.Select(vm => vm.ToSuppression());
			SaveSuppressionRules(viewModel.ShowSuppressionInfo, viewModel.SuppressAppStoreWarnings, suppressions, source);
		}

		/// <summary>
		/// Single write path for suppression settings: updates the project's rules in place, logs
		/// what changed, then saves the user settings.
		/// </summary>
		private void SaveSuppressionRules(bool showSuppressionInfo, bool suppressAppStoreWarnings, IEnumerable<Suppression> suppressions, SuppressionSummarySource source)
		{
			if (projectManager.Project == null)
			{
				// With no project open there are no settings to change, so nothing is saved or
				// logged.
				return;
			}
			SuppressionRules settings = GetSuppressionRules();

			// Old values are captured before the settings are mutated, so the analytics comparison
			// sees the state from before this save.
			bool oldSuppressAppStoreWarnings = settings.SuppressAppStoreWarnings;
			var oldSuppressions = settings.Suppressions.ToList();
			var newSuppressions = suppressions.ToList();

			settings.ShowSuppressionInfo = showSuppressionInfo;
			settings.SuppressAppStoreWarnings = suppressAppStoreWarnings;
			settings.SetSuppressions(newSuppressions);

			LogSuppressionAnalytics(oldSuppressAppStoreWarnings, suppressAppStoreWarnings, oldSuppressions, newSuppressions, source);

			projectUserSettingsManager.SaveSettings();
		}

		private void LogSuppressionAnalytics(bool oldSuppressAppStoreWarnings, bool newSuppressAppStoreWarnings, IEnumerable<Suppression> oldSuppressions, IEnumerable<Suppression> newSuppressions, SuppressionSummarySource source)
		{
			if (oldSuppressAppStoreWarnings != newSuppressAppStoreWarnings)
			{
				analyticsEventManager.SendEvent(() => new SuppressionAppStoreWarningAnalyticsEvent(newSuppressAppStoreWarnings));
			}

			// One add event is sent for each new rule that has no equal among the old ones under
			// the view-model comparer. For example, old {A} and new {A, B} send one event for B.
			// Removed rules send nothing.
			var oldViewModels = oldSuppressions.Select(r => new SuppressionViewModel(r));
			newSuppressions
				.Select(r => new SuppressionViewModel(r))
				.Except(oldViewModels, SuppressionViewModel.EqualityComparer)
				.ForEach(
					n => analyticsEventManager.SendEvent(
						() => new AddSuppressionWarningAnalyticsEvent(
							new SuppressionRuleSummary(n.ErrorCodeFilter, GetSuppressionContextFor(n), source))));
		}

		/// <summary>
		/// The document filter is checked first because document-level rules also carry a module
		/// ID; without this order they would be reported as module rules.
		/// </summary>
		private static SuppressionSummaryContext GetSuppressionContextFor(SuppressionViewModel suppression)
		{
			if (suppression.HasDocumentFilter)
			{
				return SuppressionSummaryContext.Document;
			}
			if (suppression.HasModuleFilter)
			{
				return SuppressionSummaryContext.Module;
			}
			return SuppressionSummaryContext.Project;
		}

		private void btnShowDeprecations_Click(object sender, EventArgs e)
		{
			UpdateUI();
			ModelerGui.Instance.Settings.ShowDeprecations = btnShowDeprecations.Checked;
		}

		private void btnLimitToCurrentTab_Click(object sender, EventArgs e)
		{
			UpdateUI();
			ModelerGui.Instance.Settings.LimitToCurrentTab = btnLimitToCurrentTab.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates the toolbar buttons in display order and wires their Click
		/// handlers, and the constructor then overrides icons and checked states. The grid is added
		/// before the toolbar so that its Fill docking takes the space left below the toolbar.
		/// </summary>
		private void InitializeComponent()
		{
			messagesToolbar = new ToolStripEx();
			btnShowErrors = new ToolStripButton();
			btnShowDeprecations = new ToolStripButton();
			btnShowWarnings = new ToolStripButton();
			btnSuppressWarningsConfig = new ToolStripButton();
			toolStripSeparator2 = new ToolStripSeparator();
			toolStripSeparator3 = new ToolStripSeparator();
			btnCheckNow = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			btnLimitToCurrentTab = new ToolStripButton();
			grdMessages = new Grid();
			messagesToolbar.SuspendLayout();
			SuspendLayout();
			// 
			// messagesToolbar
			// 
			messagesToolbar.GripStyle = ToolStripGripStyle.Hidden;
			messagesToolbar.Items.AddRange(new ToolStripItem[] {
				btnShowErrors,
				btnShowDeprecations,
				btnShowWarnings,
				toolStripSeparator2,
				btnCheckNow,
				toolStripSeparator1,
				btnLimitToCurrentTab,
				toolStripSeparator3,
				btnSuppressWarningsConfig});
			messagesToolbar.Location = new Point(0, 0);
			messagesToolbar.Name = "messagesToolbar";
			messagesToolbar.Size = new Size(631, 29);
			messagesToolbar.TabIndex = 0;
			messagesToolbar.Text = "Check Now";
			// 
			// btnShowErrors
			// 
			btnShowErrors.Checked = true;
			btnShowErrors.CheckOnClick = true;
			btnShowErrors.CheckState = CheckState.Checked;
			btnShowErrors.ImageTransparentColor = Color.Magenta;
			btnShowErrors.Name = "btnShowErrors";
			btnShowErrors.Size = new Size(70, 24);
			btnShowErrors.Text = "0 Errors";
			btnShowErrors.Click += btnShowErrors_Click;
			// 
			// btnShowDeprecations
			// 
			btnShowDeprecations.Checked = true;
			btnShowDeprecations.CheckOnClick = true;
			btnShowDeprecations.CheckState = CheckState.Checked;
			btnShowDeprecations.ImageTransparentColor = Color.Magenta;
			btnShowDeprecations.Name = "btnShowDeprecations";
			btnShowDeprecations.Size = new Size(109, 24);
			btnShowDeprecations.Text = "0 Deprecations";
			btnShowDeprecations.Click += btnShowDeprecations_Click;
			// 
			// btnShowWarnings
			// 
			btnShowWarnings.Checked = true;
			btnShowWarnings.CheckOnClick = true;
			btnShowWarnings.CheckState = CheckState.Checked;
			btnShowWarnings.ImageTransparentColor = Color.Magenta;
			btnShowWarnings.Name = "btnShowWarnings";
			btnShowWarnings.Size = new Size(90, 24);
			btnShowWarnings.Text = "0 Warnings";
			btnShowWarnings.Click += btnShowWarnings_Click;
			// 
			// btnSuppressWarningsConfig
			// 
			btnSuppressWarningsConfig.Name = "btnSuppressWarningsConfig";
			btnSuppressWarningsConfig.Size = new Size(24, 24);
			btnSuppressWarningsConfig.Text = "Suppression rules";
			btnSuppressWarningsConfig.ToolTipText = "Configure the rules for suppressing warnings";
			btnSuppressWarningsConfig.Click += btnSuppressWarnings_Click;
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(6, 27);
			// 
			// btnCheckNow
			// 
			btnCheckNow.ImageTransparentColor = Color.Magenta;
			btnCheckNow.Name = "btnCheckNow";
			btnCheckNow.Size = new Size(90, 24);
			btnCheckNow.Text = "Check now";
			btnCheckNow.Click += btnCheckNow_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(6, 27);
			// 
			// btnLimitToCurrentTab
			// 
			btnLimitToCurrentTab.CheckOnClick = true;
			btnLimitToCurrentTab.ImageTransparentColor = Color.Magenta;
			btnLimitToCurrentTab.Name = "btnLimitToCurrentTab";
			btnLimitToCurrentTab.Size = new Size(133, 24);
			btnLimitToCurrentTab.Text = "Limit to current tab";
			btnLimitToCurrentTab.Click += btnLimitToCurrentTab_Click;
			// 
			// grdMessages
			// 
			grdMessages.Dock = DockStyle.Fill;
			grdMessages.Location = new Point(0, 29);
			grdMessages.Name = "grdMessages";
			grdMessages.Size = new Size(631, 234);
			grdMessages.TabIndex = 1;
			// 
			// ErrorListControl
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(grdMessages);
			Controls.Add(messagesToolbar);
			Name = "ErrorListControl";
			Size = new Size(631, 263);
			messagesToolbar.ResumeLayout(false);
			messagesToolbar.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		private void btnCheckNow_Click(object sender, EventArgs e)
		{
			// Only asks the checker UI to run; the list refreshes later through the CheckStarted
			// and CheckStopped events.
			backgroundCheckerUI.Check();
		}

		/// <summary>
		/// Row source handed to the grid; it returns the live list, so Rebuild picks up whatever
		/// UpdateUI last put in it.
		/// </summary>
		private IEnumerable<ProblemViewModel> dr()
		{
			return shownProblems;
		}

		/// <summary>
		/// Grid configuration: the edit button jumps to the first unsuppressed location, and the
		/// remaining calls define the icon, number, link and text columns.
		/// </summary>
		private void ds(IGridConfig<ProblemViewModel> config)
		{
			config.ShowToolbar = false;
			config.AddToolEditButton(i => i.FilteredLocations.FirstOrDefault()?.GoTo(), "Edit", null);
			config.ContextMenuShowing += grid_ContextMenuShowing;
			config.AddImageColumn("", 20, i => i.SeverityIcon).FixedWidth(true);
			config.AddNumberColumn("", 28, i => i.GetNumber()).FixedWidth(true);
			config.AddLinkColumn("Error Code", 80, i => i.ErrorCode, OpenDocUrl).FixedWidth(true);
			config.AddTextColumn("Message", 70, i => i.Message).WrapContents(true);
			config.AddTextColumn("Element", 30, i => i.ElementText);
			config.AddTextColumn("Document", 30, i => i.DocumentText);
			config.AddTextColumn("Module", 30, i => i.ModuleText);
		}

		/// <summary>
		/// Searches only the rows currently shown, skips deprecations and prefers errors over
		/// warnings. OrderBy is stable, so within one severity the list order decides.
		/// </summary>
		private void GoToFirstProblemFor(IDocumentObject element)
		{
			var problem = shownProblems
				.Where(pvm => pvm.Severity != ProblemSeverity.Deprecation)
				.Where(pvm => pvm.OriginalProblem.Locations.Any(loc => loc is DocumentLocation s && s.Object == element))
				.OrderBy((pvm => pvm.Severity == ProblemSeverity.Error ? 0 : 1))
				.FirstOrDefault();
			if (problem != null)
			{
				DockControlContainer.ActivateDock(this);
				grdMessages.SelectObject(problem);
				grdMessages.ScrollToObject(problem);
			}
		}

		/// <summary>
		/// Grid row wrapper around one problem; it precomputes which locations survive suppression
		/// and derives the column texts from them.
		/// </summary>
		private class ProblemViewModel
		{
			private static readonly Image errorIcon = Icons.Error;
			private static readonly Image warningIcon = Icons.Warning;
			private static readonly Image deprecationIcon = Icons.Deprecation;
			private readonly IProblems latestProblems;

			internal ProblemViewModel(IProblemInfo problem, SuppressionRules suppressionRules, IProblems latestProblems)
			{
				OriginalProblem = problem;
				this.latestProblems = latestProblems;
				var suppressionChecker = new SuppressionChecker(suppressionRules);
				// Only warnings that have an error code and at least one location can be
				// suppressed.
				IsSuppressable = problem.Severity == ProblemSeverity.Warning && problem.Locations.Count > 0 && problem.HasErrorCode;
				// For suppressable warnings, locations covered by a rule are dropped; other
				// problems keep all their locations.
				FilteredLocations = problem.Locations.Where(location => !IsSuppressable || !suppressionChecker.IsSuppressedForLocation(problem, location)).ToList();
			}
			internal bool IsSuppressable { get; }
			internal IProblemInfo OriginalProblem { get; }
			internal IList<ILocation> FilteredLocations { get; }

			internal string ElementText => GetLocationText(loc => loc.GetElementText());
			internal string DocumentText => GetLocationText(loc => loc.GetDocumentText());
			internal string ModuleText => GetLocationText(loc => loc.GetModuleText());
			internal ProblemSeverity Severity => OriginalProblem.Severity;
			internal string DetailsText => OriginalProblem.DetailsText;
			internal string ErrorCode => OriginalProblem.ErrorCode;
			internal string DocsUrl => OriginalProblem.DocsUrl;
			internal string Message => OriginalProblem.Message;

			internal Image SeverityIcon => GetSeverityIcon(OriginalProblem.Severity);

			internal int GetNumber()
			{
				// The number is the position in the full, unfiltered result plus one, so a row
				// keeps its number when filters hide other rows.
				return latestProblems.GetAllProblems().IndexOf(OriginalProblem) + 1;
			}

			private string GetLocationText(Func<ILocation, string> textSelector)
			{
				// Columns show "-" when every location was filtered out; otherwise they show the
				// text of the first remaining location.
				return !FilteredLocations.Any() ? "-" : textSelector.Invoke(FilteredLocations.First());
			}

			private static Image GetSeverityIcon(ProblemSeverity severity)
			{
				switch (severity)
				{
					case ProblemSeverity.Error:
						return errorIcon;
					case ProblemSeverity.Warning:
						return warningIcon;
					case ProblemSeverity.Deprecation:
						return deprecationIcon;
					default:
						// An unknown severity throws rather than showing a row without an icon.
						throw new ArgumentOutOfRangeException(nameof(severity));
				}
			}
		}
	}
}
