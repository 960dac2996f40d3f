/*
 * Lets the user pick a kind of search, fill in that search's own settings and run it, with the
 * results shown in the main form's find-results control. FindAdvancedDialog keeps the chosen
 * factory and its query together as one pair, and choosing another factory replaces the query with
 * a fresh one. FindAdvancedDialogManager keeps a single dialog per open project, so the last query
 * and its settings carry over between openings. When the project closes, the manager drops the
 * dialog, and the next opening builds a new one for the project that is then open.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Tuple = System.Tuple;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
	class FindAdvancedDialog : DefaultFormSpec
	{
		private readonly IFindQueryManager findQueryManager;
		private readonly IProject project;
		/// <summary>
		/// Factory and query are held as one pair so they always match; setting CurrentQuery looks
		/// up the factory by the query's runtime type.
		/// </summary>
		private System.Tuple<IFindQueryFactory, IFindQuery> current;

		private IFindQueryFactory CurrentFactory => current.Item1;
		public IFindQuery CurrentQuery
		{
			get => current.Item2;
			set => current = Tuple.Create(findQueryManager.GetFactory(value.GetType()), value);
		}

		/// <summary>
		/// Picking a factory discards the previous query and its settings, and creates a new query
		/// for the dialog's project.
		/// </summary>
		private void SetCurrent(IFindQueryFactory findDocumentsFactory)
		{
			current = Tuple.Create(findDocumentsFactory, findDocumentsFactory.CreateQuery(project));
		}

		public FindAdvancedDialog([NotNull] IFindQueryManager findQueryManager, [NotNull] IProject project)
		{
            this.findQueryManager = findQueryManager ?? throw new System.ArgumentNullException(nameof(findQueryManager));
            this.project = project ?? throw new System.ArgumentNullException(nameof(project));
			// A new dialog starts on the document search.
			SetCurrent(findQueryManager.GetFactory(typeof(FindDocuments)));
		}

		public override string OkButtonCaption => "Find";

		public override string Title => "Find Advanced";

		public override int Width => 451;
		public override int MaxFormHeight => 480;

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddComboBox("Search for", findQueryManager.Factories.OrderBy(q => q.Name), q => q.Name.UpperCaseFirst())
				.Get(() => CurrentFactory)
				.Set(SetCurrent);
			// The info label and the query's controls come from whichever pair is current when the
			// controls are collected.
			grp.AddLabel(CurrentFactory.Info);
			CurrentQuery.CollectControls(grp);
		}

		public override bool OnOKPressed()
		{
			Result validationResult = CurrentQuery.ValidateSearch();
			if (!validationResult.Successful)
			{
				Dialogs.Info(validationResult.ErrorMessage);
				// Returning false keeps the dialog open so the user can correct the search.
				return false;
			}
			return true;
		}
	}

	[Service]
	public class FindAdvancedDialogManager : IFindAdvancedDialogManager
	{
		private readonly IProjectManager projectManager;
		private readonly IFindQueryManager findQueryManager;
		private FindAdvancedDialog _dialog;

		public FindAdvancedDialogManager(IProjectManager projectManager, IFindQueryManager findQueryManager)
		{
			this.projectManager = projectManager;
			this.findQueryManager = findQueryManager;
			projectManager.ProjectClosed += ProjectManagerOnProjectClosed;
		}

		private void ProjectManagerOnProjectClosed(IProject closedProject, bool modelerIsClosing)
		{
			// Clearing the cache here stops a dialog bound to the closed project from being
			// reused.
			_dialog = null;
		}

		private FindAdvancedDialog GetDialog()
		{
			if (_dialog == null)
			{
				_dialog = new FindAdvancedDialog(findQueryManager, projectManager.Project);
			}
			return _dialog;
		}

		public void ShowDialog(IFindQuery query = null)
		{
			FindAdvancedDialog dialog = GetDialog();
			if (query != null)
			{
				// A supplied query replaces the current pair, so the dialog opens on that query
				// and its factory.
				dialog.CurrentQuery = query;
			}
			if (DialogUtils.ShowDialog(dialog))
			{
				PerformSearch(dialog.CurrentQuery);
			}
		}

		public void PerformSearch([NotNull] IFindQuery query)
		{
			// The GUI is resolved when the search runs, not when the manager is constructed.
			DIContainer.ServiceLocator
				.Resolve<IModelerGui>().MainForm.FindResults1Control
				.ShowResults(new FindQueryResultsProvider(query));
		}
	}
}
