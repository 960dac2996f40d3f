using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// The error list's model: turns the checker's problems into rows under the current
	/// suppression rules, counts them per kind and builds a row's context menu.
	/// </summary>
	internal class ErrorListModel : IErrorListModel
	{
		private readonly IDocumentManager documentManager;
		private readonly IBackgroundChecker backgroundChecker;
		private readonly IDialogs dialogs;
		private readonly IHelpPageOpener helpPageOpener;
		private readonly ISuppressionRulesHelper suppressionRulesHelper;
		private readonly ISuppressionCheckerFactory suppressionCheckerFactory;
		private readonly IEnumerable<IProblemTaskProvider> taskProviders;

		/// <summary>
		/// Changed suppression rules change which warnings are shown, so they count as changed
		/// problems.
		/// </summary>
		public event Action ProblemsChanged;

		public event Action ActiveDocumentChanged;

		public ErrorListModel(IDocumentManager documentManager, IBackgroundChecker backgroundChecker, IDialogs dialogs, IHelpPageOpener helpPageOpener,
			ISuppressionRulesHelper suppressionRulesHelper, ISuppressionCheckerFactory suppressionCheckerFactory, IEnumerable<IProblemTaskProvider> taskProviders)
		{
			this.documentManager = documentManager;
			this.backgroundChecker = backgroundChecker;
			this.dialogs = dialogs;
			this.helpPageOpener = helpPageOpener;
			this.suppressionRulesHelper = suppressionRulesHelper;
			this.suppressionCheckerFactory = suppressionCheckerFactory;
			this.taskProviders = taskProviders;

			suppressionRulesHelper.SuppressionRulesChanged += () => ProblemsChanged?.Invoke();
			documentManager.ActiveDocumentChanged += _ => ActiveDocumentChanged?.Invoke();
		}

		/// <summary>
		/// A warning counts as suppressed when the rules suppress it at every one of its locations;
		/// it is counted apart and not shown. With limitToCurrentTab only problems located in the
		/// active document are counted and shown (none when no document is active). The severity
		/// flags decide only what is shown, not what is counted.
		/// </summary>
		public ErrorFilterInfo FilterProblems(IProblems activeProblems, bool showErrors, bool showWarnings, bool showDeprecations, bool limitToCurrentTab)
		{
			var suppressionChecker = suppressionCheckerFactory.Create(suppressionRulesHelper.GetSuppressionRules());
			var activeDocument = limitToCurrentTab ? documentManager.GetActiveDocument() : null;

			var shown = new List<ProblemViewModel>();
			int errorCount = 0, warningCount = 0, deprecationCount = 0, suppressionCount = 0;

			// The checker keeps no problems after a stop or a failed check: no rows then.
			foreach (var problem in activeProblems?.GetAllProblems() ?? Enumerable.Empty<Problem>())
			{
				var model = new ProblemModel(problem, activeProblems, helpPageOpener, dialogs, suppressionChecker, taskProviders);
				var problemViewModel = new ProblemViewModel(model);

				if (limitToCurrentTab && (activeDocument == null || !problemViewModel.FilteredLocations.Any(location => Equals(location.Document, activeDocument))))
					continue;

				bool show;
				switch (problem.Severity)
				{
					case ProblemSeverity.Error:
						errorCount++;
						show = showErrors;
						break;
					case ProblemSeverity.Warning:
						if (model.CanSuppress && problem.Locations.All(location => suppressionChecker.IsSuppressedForLocation(problem, location)))
						{
							suppressionCount++;
							show = false;
						}
						else
						{
							warningCount++;
							show = showWarnings;
						}
						break;
					default:
						deprecationCount++;
						show = showDeprecations;
						break;
				}

				if (show)
					shown.Add(problemViewModel);
			}

			return new ErrorFilterInfo(shown, errorCount, warningCount, deprecationCount, suppressionCount);
		}

		public void EditSuppressions()
		{
			suppressionRulesHelper.EditSuppressionRules();
		}

		/// <summary>
		/// The row's own entries (go to, details, documentation), then the tasks the problem and the
		/// task providers offer for it, then, for a warning that can be suppressed, the suppression
		/// entries. No row gives an empty menu.
		/// </summary>
		public IReadOnlyCollection<MenuItemModel> BuildContextMenuForProblem(ProblemViewModel current)
		{
			if (current == null)
				return new List<MenuItemModel>();

			var items = current.GetContextMenuItems().ToList();
			ContextMenuGenerator.CollectMenuItems(current.GetAssociatedTaskCategories(), items);
			if (current.CanSuppress)
			{
				items.Add(new SeparatorMenuItemModel(""));
				items.Add(suppressionRulesHelper.BuildWarningSuppressionMenuItems(current));
			}
			return items;
		}
	}
}
