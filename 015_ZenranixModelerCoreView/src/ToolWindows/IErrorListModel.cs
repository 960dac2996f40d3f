/*
 * Models behind the error list. IErrorListModel filters problems, edits suppressions and builds
 * context menus, and it raises events when the problems or the active document change.
 * IProblemModel wraps one problem with its display text, icon, locations and index, and gives
 * navigation, a documentation link and menu items.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Controls.Menus;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	interface IErrorListModel
	{
		event Action ProblemsChanged;

		event Action ActiveDocumentChanged;

		/// <summary>
		/// The three show flags and limitToCurrentTab choose which of the given problems end up in
		/// the returned filter info.
		/// </summary>
		ErrorFilterInfo FilterProblems(IProblems activeProblems, bool showErrors, bool showWarnings,
			bool showDeprecations, bool limitToCurrentTab);

		void EditSuppressions();

		IReadOnlyCollection<MenuItemModel> BuildContextMenuForProblem(ProblemViewModel current);
	}

	interface IProblemModel
	{
		IProblemInfo OriginalProblem { get; }

		IEnumerable<DocumentLocation> FilteredDocumentLocations { get; }

		Eto.Drawing.Image Icon { get; }

		string ElementText { get; }

		string DocumentText { get; }

		string ModuleText { get; }

		bool CanSuppress { get; }

		int Index { get; }

		void Navigate();

		/// <summary>
		/// Returns an Action instead of acting, so the caller decides when to run it.
		/// </summary>
		Action OpenDocUrl();

		IEnumerable<MenuItemModel> GetContextMenuItems();

		IEnumerable<TaskCategory> GetAssociatedTaskCategories();
	}
}
