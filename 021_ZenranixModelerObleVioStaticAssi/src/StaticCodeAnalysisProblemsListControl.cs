/*
 * A dockable panel runs static code analysis on the open project and shows the results either as a
 * list of problems or as a per-code summary, with the toolbar switching between the two grids.
 * Analysis runs off the GUI thread under a progress dialog and fills allProblems with every
 * problem and shownProblems with those passing the current-tab filter. The recommendations grid
 * reads shownProblems and the summary grid reads summaryViewModels, both through data-source
 * lambdas that are re-evaluated on each Rebuild. Grid and status-bar updates are marshalled
 * through guiThreadExecutor, and OnStartWorking and OnEndWorking bracket each piece of work.
 * Closing the project (unless the modeler itself is closing) or changing the project structure
 * clears the cached results.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Dialogs;
using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Summary;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using IContainer = System.ComponentModel.IContainer; // the designer components container
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View
{
	public class StaticCodeAnalysisProblemsListControl : ModelerDockControl
	{
		/// <summary>
		/// Appended to the status text while work runs, so OnStartWorking("Analyzing") shows
		/// "Analyzing…".
		/// </summary>
		private const string ELLIPSIS = "…";
		private readonly IGuiThreadExecutor guiThreadExecutor;

		private readonly IApplicationManager applicationManager;
		
		private readonly IHelpPageOpener helpPageOpener;
		
		private readonly IStaticCodeAnalysisDialogs dialogs;
		
		private readonly IProjectManager projectManager;

		private readonly IStaticCodeAnalysisController assistController;
		
		private readonly IProgressDialog progressDialog;
		
		private readonly IUpdaterFactory updaterFactory;

		private readonly IStaticCodeAnalysisPrompter prompter;

		/// <summary>
		/// True for the duration of FixTheProblem, during which UpdateProblems ignores toolbar
		/// refresh requests.
		/// </summary>
		private bool isFixing;

		/// <summary>
		/// None until the first analysis, and the grid then receives an empty list; otherwise it is
		/// the subset of allProblems that passes the current-tab filter.
		/// </summary>
		private Option<List<StaticCodeAnalysisProblemViewModel>> shownProblems = Option.None;

		/// <summary>
		/// The unfiltered result of the last analysis, kept so that toggling the filter or
		/// switching tabs can re-filter without analysing again.
		/// </summary>
		private Option<List<StaticCodeAnalysisProblemViewModel>> allProblems = Option.None;
		
		/// <summary>
		/// Replaced wholesale by UpdateSummaryInGrid, which is why the grid's source lambda reads
		/// the field on each rebuild rather than holding one list.
		/// </summary>
		private List<AssistSummaryRowViewModel> summaryViewModels = new List<AssistSummaryRowViewModel>();

		/// <summary>
		/// Set while a summary rebuild is queued on the GUI thread, so that unforced rebuild
		/// requests arriving meanwhile are dropped instead of piling up.
		/// </summary>
		private bool isSummaryGridRebuilding;

		private IContainer components;

		private Zenranix.Modeler.Utility.ToolStripEx messagesToolbar;

		private Zenranix.Modeler.Utility.Grids.Grid recommendationsGrid;

		private Zenranix.Modeler.Utility.Grids.Grid summaryGrid;

		private ToolStripButton limitToCurrentTabButton;

		private ToolStripButton recommendationsButton;

		private ToolStripButton summaryButton;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripSeparator toolStripSeparator2;
		
		private Image ShowRecommendationsImage = Icons.ZenranixAssistBadge;
		private Image ShowRecommendationsAutoImage = Icons.ZenranixAssistBowtie;

		public StaticCodeAnalysisProblemsListControl()
		{
			InitializeComponent();

			// Without an initialised core the control stops after creating its controls, leaving
			// every service null, both grids uninitialised and the toolbar empty.
			if (!ModelerCore.IsInitialized)
			{
				return;
			}

			guiThreadExecutor = ServiceLocator.Resolve<IGuiThreadExecutor>();
			applicationManager = ServiceLocator.Resolve<IApplicationManager>();
			helpPageOpener = ServiceLocator.Resolve<IHelpPageOpener>();
			dialogs = ServiceLocator.Resolve<IStaticCodeAnalysisDialogs>();
			projectManager = ServiceLocator.Resolve<IProjectManager>();
			assistController = ServiceLocator.Resolve<IStaticCodeAnalysisController>();
			progressDialog = ServiceLocator.Resolve<IProgressDialog>();
			updaterFactory = ServiceLocator.Resolve<IUpdaterFactory>();
			prompter = ServiceLocator.Resolve<IStaticCodeAnalysisPrompter>();

			projectManager.ProjectClosed += OnProjectClosed;
			projectManager.AfterProjectStructureChanged += ClearUI;

			InitRecommendationsGrid();
			InitSummaryGrid();

			// Toolbar items are added only here, so the buttons exist on the strip only when the
			// services are available.
			messagesToolbar.Items.AddRange(new ToolStripItem[]
			{
				recommendationsButton,
				toolStripSeparator1,
				limitToCurrentTabButton,
				toolStripSeparator2,
				summaryButton
			});

		}

		private void InitRecommendationsGrid()
		{
			// shownProblems is re-read on every Rebuild, so reassigning it and rebuilding is
			// enough to change the rows.
			recommendationsGrid.Init(
				() => shownProblems.HasValue ? shownProblems.Value : new List<StaticCodeAnalysisProblemViewModel>(),
				(IGridConfig<StaticCodeAnalysisProblemViewModel> config) =>
				{
					config.ShowToolbar = false;
					config.AddToolEditButton(OnClick_ShowAssistPromptFor, "Edit");
					config.ContextMenuShowing += grid_ContextMenuShowing;
					config.AddImageColumn("", 20, i => i.Icon).FixedWidth(true);
					// ShowDocumentation supplies the click action per row and yields null when the
					// problem has no documentation.
					config.AddLinkColumn("Code", 80, i => i.Code, ShowDocumentation).FixedWidth(true);
					config.AddTextColumn("Message", 70, i => i.Message).WrapContents();
					config.AddTextColumn("Element", 30, i => i.ElementText);
					config.AddTextColumn("Document", 30, i => i.DocumentText);
					config.AddTextColumn("Module", 30, i => i.ModuleText);
				}
			);
		}

		private void InitSummaryGrid()
		{
			summaryGrid.Init(
				() => summaryViewModels,
				(IGridConfig<AssistSummaryRowViewModel> config) =>
				{
					config.ShowToolbar = false;
					config.AddImageColumn("", 20, i => i.Icon).FixedWidth(true);
					config.AddTextColumn("Code", 80, i => i.Row.Code).FixedWidth(true);
					config.AddTextColumn("Description", 70, i => i.Row.CodeDescription).WrapContents();
					config.AddTextColumn("Recommendations", 30, i => i.Row.Count.ToString());
					config.AddTextColumn("% Fixable", 30, i => i.Row.FixableCountAsPercentage);
				});
		}

		private void SummaryButton_Click(object sender, EventArgs e)
		{
			// Stays disabled until summarising ends; every return path of
			// UpdateSummaryInGridWithProgress re-enables it through EnableSummaryButton.
			summaryButton.Enabled = false;
			ShowSummaryGrid();
			UpdateSummary();
		}

		private void OnProjectClosed(IProject project, bool modelerIsClosing)
		{
			// Clearing is skipped on shutdown, when the panel is going away anyway.
			if (modelerIsClosing)
			{
				return;
			}

			ClearUI();
		}

		private void ClearUI()
		{
			// Only the recommendations grid is rebuilt here; the summary list is emptied but its
			// grid is redrawn on the next summary rebuild.
			summaryViewModels.Clear();
			allProblems = Option.None;
			if (shownProblems.HasValue)
			{
				shownProblems = Option.None;
			}
			recommendationsGrid.Rebuild();
		}

		private void OnStartWorking(string message)
		{
			// Callers include background work, so the status update is pushed to the GUI thread.
			guiThreadExecutor.Execute(() =>
			{
				UpdateStatusBar(true, message);
			});
		}

		/// <summary>
		/// Pass true after an analysis so the grid picks up the new shownProblems on the GUI
		/// thread.
		/// </summary>
		private void OnEndWorking(bool rebuildRecommendationsGrid = false)
		{
			guiThreadExecutor.Execute(() =>
			{
				UpdateStatusBar(false, "");
				if (rebuildRecommendationsGrid)
				{
					recommendationsGrid.Rebuild();
				}
			});
		}

		private Action ShowDocumentation(StaticCodeAnalysisProblemViewModel problem)
		{
			if (problem.HasDocumentation())
			{
				return delegate
				{
					helpPageOpener.OpenHelpPage(problem.DocsUrl);
				};
			}

			return null;
		}

		private void grid_ContextMenuShowing(StaticCodeAnalysisProblemViewModel problem, List<ToolStripItem> items)
		{
			// One "Go to" item per location, followed by the item that opens the assist prompt.
			IEnumerable<ToolStripItem> gotoLocationItems =
				problem.Locations.Select(location =>
					new ToolStripMenuItem("Go to " + location, null,
					(s, e) =>
					{
						location.GoTo();
					})).Cast<ToolStripItem>();
			
			items.AddRange(gotoLocationItems);
			items.Add(BuildAssistMenuItems(problem));
		}

		private ToolStripItem BuildAssistMenuItems(StaticCodeAnalysisProblemViewModel problem)
		{
			return new ToolStripMenuItem("View Assist recommendation", Icons.ZenranixAssistBadge,
				(s, e) =>
				{
					OnClick_ShowAssistPromptFor(problem);
				});
		}

		private void OnClick_ShowAssistPromptFor(StaticCodeAnalysisProblemViewModel problem)
		{
			if (projectManager.Project == null)
			{
				throw new InvalidOperationException("Cannot get the project!");
			}
			
			// A fixer comes back only if the user chooses to apply the recommended fix.
			Option<IStaticCodeAnalysisFixer> fixer =
				prompter.AskUserToApplyRecommendedFix(problem.OriginalProblem, dialogs);

			if (fixer.HasValue)
			{
				FixTheProblem(fixer.Value, problem.OriginalProblem);
			}
		}

		/// <summary>
		/// Runs the fix for the current project, lets the user jump to the problem's first
		/// location, then re-analyses so the grid reflects the change.
		/// </summary>
		private async void FixTheProblem(IStaticCodeAnalysisFixer fixer, StaticCodeAnalysisProblem problem)
		{
			isFixing = true;
			OnStartWorking("Fixing");
			StaticCodeAnalysisFixResult fixResult =
				await assistController.FixAsync(fixer, problem, updaterFactory.Create(projectManager.Project));

			if (prompter.ShowProblemWasFixedAndAskToShow(fixResult.Summary, dialogs))
			{
				// Relies on First(), which throws if the problem has no locations.
				ShowMainProblemLocation(problem);
			}

			isFixing = false;
			OnEndWorking();
			// Called directly rather than through UpdateProblems, so it runs even though the fix
			// has only just finished.
			UpdateProblemsInGridAsync();
		}

		private void UpdateStatusBar(bool isWorking, string message)
		{
			applicationManager.StatusText =
				isWorking ? message + ELLIPSIS : "";
			applicationManager.IsBusy = isWorking;
		}

		private void GetAssistProblemsWithProgressAndRefreshGrid(Action<StaticCodeAnalysisResult> doAfter)
		{
			// With no project the status bar is left untouched and no dialog opens.
			if (projectManager.Project == null)
			{
				return;
			}
			OnStartWorking("Analyzing");
			progressDialog.Do(true, false, (progressInfo) =>
			{
				// Runs inside the progress dialog's callback; doAfter sees the result before the
				// status bar is cleared and the grid rebuilt.
				StaticCodeAnalysisResult result = UpdateAssistProblems(progressInfo);
				doAfter(result);
				OnEndWorking(true);
			});
		}
		
		/// <summary>
		/// Queries the controller, then builds both lists from the same result as separate
		/// view-model instances. Example: with 10 problems, 3 of them in the active document and
		/// the filter checked, shownProblems holds 3 and allProblems holds 10.
		/// </summary>
		private StaticCodeAnalysisResult UpdateAssistProblems(IProgressInfo progress)
		{
			StaticCodeAnalysisResult result =
				assistController.GetProblems(projectManager.Project, progress);
			bool limitToCurrentTab = limitToCurrentTabButton.Checked;
			IDocument activeDocument = ModelerGui.Instance.GetActiveDocument();

			shownProblems = new List<StaticCodeAnalysisProblemViewModel>();
			result.Problems.Where(problem =>
					!limitToCurrentTab || problem.Locations.Any(l => l is DocumentLocation d && d.Document == activeDocument))
				.ForEach(AddProblem);

			allProblems = new List<StaticCodeAnalysisProblemViewModel>();
			result.Problems.ForEach(AddToAllProblems);

			return result;
		}

		private void recommendationsButton_Click(object sender, EventArgs e)
		{
			UpdateProblems();
		}

		private void limitToCurrentTabButton_Click(object sender, EventArgs e)
		{
			FilterProblemsToCurrentTab();
		}

		/// <summary>
		/// Re-filters the cached problems without analysing; the new shownProblems shares
		/// view-model instances with allProblems. If nothing is cached, only the refresh below
		/// runs.
		/// </summary>
		private void FilterProblemsToCurrentTab()
		{
			if (allProblems.HasValue)
			{
				bool limitToCurrentTab = limitToCurrentTabButton.Checked;
				IDocument activeDocument = ModelerGui.Instance.GetActiveDocument();

				shownProblems = new List<StaticCodeAnalysisProblemViewModel>();
				allProblems.Value
					.Where(problem =>
						!limitToCurrentTab || problem.Locations.Any(l => l is DocumentLocation d && d.Document == activeDocument))
					.ForEach(p => shownProblems.Value.Add(p));
			}
			
			guiThreadExecutor.Execute(() =>
			{
				// In summary mode the summary is recomputed from the new shownProblems under a
				// cancellable progress dialog; otherwise only the list is redrawn.
				if (summaryButton.Checked)
				{
					progressDialog.Do(true, true, (progress) =>
					{
						summaryViewModels.Clear();
						UpdateSummaryInGrid(progress);
					});
				}
				else
				{
					recommendationsGrid.Rebuild();
				}
			});
		}
		
		protected override void ActiveEditorChanged(ITabbedEditor activeEditor)
		{
			// With the filter off every problem is shown already, so a tab change needs no work.
			if (limitToCurrentTabButton.Checked)
			{
				FilterProblemsToCurrentTab();
			}
		}

		private void ShowRecommendationsGrid()
		{
			recommendationsGrid.Show();
			summaryGrid.Hide();
			SetSummaryButtonAsChecked(false);
		}

		private void SetSummaryButtonAsChecked(bool isSummary)
		{
			summaryButton.Checked = isSummary;
		}

		private void ShowSummaryGrid()
		{
			summaryGrid.Show();
			recommendationsGrid.Hide();
			SetSummaryButtonAsChecked(true);
		}

		private void UpdateProblems()
		{
			if (isFixing)
			{
				return;
			}
			
			UpdateProblemsInGridAsync();
		}

		private void UpdateProblemsInGridAsync()
		{
			// Analysis is started from a worker task, and the switch back to the list view is
			// posted to the GUI thread once results are in.
			Task.Run(() =>
			{
				GetAssistProblemsWithProgressAndRefreshGrid(result =>
				{
					guiThreadExecutor.ExecuteAsync(() =>
					{
						ShowRecommendationsGrid();
					});
				});
			});
		}

		private void AddProblem(StaticCodeAnalysisProblem problem)
		{
			shownProblems.Value.Add(new StaticCodeAnalysisProblemViewModel(problem));
		}

		private void AddToAllProblems(StaticCodeAnalysisProblem problem)
		{
			allProblems.Value.Add(new StaticCodeAnalysisProblemViewModel(problem));
		}

		private void UpdateSummary()
		{
			// The summary always re-runs analysis first, so it reflects the project as it is now.
			OnStartWorking("Summarizing");
			progressDialog.Do(true, true, (progress) =>
			{
				summaryViewModels.Clear();
				UpdateSummaryInGridWithProgress(progress);
			});
		}

		private void UpdateSummaryInGridWithProgress(IProgressInfo progress)
		{
			// Without a project there is nothing to summarise, so the summary button is re-enabled
			// and the status bar cleared before returning.
			if (projectManager.Project == null)
			{
				EnableSummaryButton();
				OnEndWorking();
				return;
			}
			UpdateAssistProblems(progress);
			// A cancel during analysis skips the summary and only gives the button back.
			if (IsProgressCancelled(progress))
			{
				EnableSummaryButton();
				return;
			}
			UpdateSummaryInGrid(progress);
		}

		// this is called from several places within one method, since I couldn't find a way to stop execution from
		// within an asynchronously executing lambda function
		private bool IsProgressCancelled(IProgressInfo progress)
		{
			return progress.CancellationPending || progress.Cancelled;
		}

		private void EnableSummaryButton()
		{
			guiThreadExecutor.ExecuteAsync(() =>
			{
				summaryButton.Enabled = true;
			});
		}

		private void UpdateSummaryInGrid(IProgressInfo progress)
		{
			// First pass builds rows without fixable figures and shows them at once, so codes and
			// counts appear before the slower fixability check finishes.
			StaticCodeAnalysisSummary summary =
				StaticCodeAnalysisSummary.CreateWithoutCanFixFigures(
					shownProblems.Value.Select(p => p.OriginalProblem).ToList(), assistController, progress);
			
			summaryViewModels = summary.Rows.Select(r => new AssistSummaryRowViewModel(r)).ToList();
			RebuildSummaryGrid();

			summary.GetFixableCountsByCode(shownProblems.Value.Select(p => p.OriginalProblem).ToList(),
				assistController, progress).ForEach(fixableForOneCode =>
			{
				// Returning here leaves only the lambda, so the remaining codes are still visited
				// but each one is skipped.
				if (IsProgressCancelled(progress))
				{
					return;
				}
				
				// Single throws unless exactly one row carries the code, so each summary code must
				// map to one row.
				summaryViewModels.Single(r => r.Row.Code == fixableForOneCode.Code).Row.UpdateFrom(fixableForOneCode);
				RebuildSummaryGrid();
			});

			// A cancelled summary is discarded entirely; a complete one gets the totals row
			// appended last.
			if (IsProgressCancelled(progress))
			{
				summaryViewModels.Clear();
			}
			else
			{
				summaryViewModels.Add(new AssistSummaryRowViewModel(summary.Totals));
			}
			// Forced so the final state is drawn even if an earlier rebuild is still pending.
			RebuildSummaryGrid(true);
			
			EnableSummaryButton();
			OnEndWorking();
		}

		private void RebuildSummaryGrid(bool force = false)
		{
			if (!force && isSummaryGridRebuilding)
			{
				return;
			}
			
			isSummaryGridRebuilding = true;
			guiThreadExecutor.ExecuteAsync(() =>
			{
				summaryGrid.Rebuild();
				// Cleared on the GUI thread after the redraw, so later unforced requests are
				// accepted again.
				isSummaryGridRebuilding = false;
			});
		}

		private void ShowMainProblemLocation(StaticCodeAnalysisProblem problem)
		{
			problem.Locations.First().GoTo();
		}

		protected override void Dispose(bool disposing)
		{
			// components is never assigned in this class, so the null check is what disposes
			// nothing here.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the toolbar, buttons and both grids; the buttons are put on the toolbar later,
		/// by the constructor. Both grids fill the same area below the toolbar, and the Show and
		/// Hide calls decide which is visible.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StaticCodeAnalysisProblemsListControl));
			messagesToolbar = new Zenranix.Modeler.Utility.ToolStripEx();
			recommendationsGrid = new Zenranix.Modeler.Utility.Grids.Grid();
			summaryGrid = new Zenranix.Modeler.Utility.Grids.Grid();
			limitToCurrentTabButton = new ToolStripButton();
			recommendationsButton = new ToolStripButton();
			summaryButton = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripSeparator2 = new ToolStripSeparator();
			messagesToolbar.SuspendLayout();
			SuspendLayout();
			messagesToolbar.Text = "Recommendations";
			messagesToolbar.GripStyle = ToolStripGripStyle.Hidden;
			messagesToolbar.Location = new System.Drawing.Point(0, 0);
			messagesToolbar.Name = "messagesToolbar";
			messagesToolbar.Size = new System.Drawing.Size(631, 29);
			messagesToolbar.TabIndex = 0;
			

			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
			
			limitToCurrentTabButton.Text = "Limit to current tab";
			limitToCurrentTabButton.CheckOnClick = true;
			limitToCurrentTabButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			limitToCurrentTabButton.Name = "limitToCurrentTabButton";
			limitToCurrentTabButton.Size = new Size(133, 24);
			limitToCurrentTabButton.Click += limitToCurrentTabButton_Click;

			recommendationsButton.Text = "Show Recommendations";
			recommendationsButton.Image = ShowRecommendationsImage;
			recommendationsButton.ToolTipText = "Show Recommendations from Static Assist";
			recommendationsButton.BackgroundImageLayout = ImageLayout.None;
			recommendationsButton.Name = "recommendationsButton";
			recommendationsButton.Height = 24;
			recommendationsButton.Click += recommendationsButton_Click;
			
			summaryButton.Text = "Summary";
			summaryButton.Image = ShowRecommendationsImage;
			summaryButton.Click += SummaryButton_Click;
			summaryButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			summaryButton.Name = "summaryButton";
			summaryButton.Height = 24;

			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
			
			recommendationsGrid.Name = "recommendationsGrid";
			recommendationsGrid.Dock = DockStyle.Fill;
			recommendationsGrid.Location = new System.Drawing.Point(0, 29);
			recommendationsGrid.Size = new System.Drawing.Size(631, 234);
			recommendationsGrid.TabIndex = 1;
			
			summaryGrid.Name = "summaryGrid";
			summaryGrid.Dock = DockStyle.Fill;
			summaryGrid.Location = new System.Drawing.Point(0, 29);
			summaryGrid.Size = new System.Drawing.Size(631, 234);
			summaryGrid.TabIndex = 2;
			
			Name = "StaticCodeAnalysisProblemsListControl";
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(recommendationsGrid);
			Controls.Add(summaryGrid);
			Controls.Add(messagesToolbar);
			Size = new System.Drawing.Size(631, 263);
			messagesToolbar.ResumeLayout(false);
			messagesToolbar.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
