/*
 * Turns every document of type TAction in the open project that is flagged as exposed into a
 * microflow action type, and groups these actions into categories. The constructor subscribes to
 * the project manager's structure-changed, contents-changed and closed events. Each of these
 * events leads to Clear, which calls Reset and then raises RaiseActionTypesChanged. CreateTypes
 * and CreateCategories both read the same filtered sequence, ordered by caption, from
 * GetExposedCodeActions. Subclasses only decide how a single action becomes an action type,
 * through CreateMicroflowActionType.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.ExposedActions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.CodeActions {
	public abstract class ExposedMicroflowActionProvider<TAction> : MicroflowActionProvider where TAction : IExposableAction, INamedDocument {
		private const int ACTION_CATEGORY_WEIGHT = 9; // Before System

		private readonly IProjectManager projectManager;

		protected ExposedMicroflowActionProvider([NotNull] IProjectManager projectManager) {
			this.projectManager = projectManager ?? throw new ArgumentNullException("projectManager");

			projectManager.ProjectStructureChanged += Clear;
			projectManager.ProjectDocumentContentsChanged += OnProjectDocumentContentsChanged;
			projectManager.ProjectClosed += (p, b) => Clear();
		}

		private void OnProjectDocumentContentsChanged(DocumentContentsChangedEventArgs e) {
			// Only real content edits to documents of this provider's own action type trigger
			// Clear. Edits to other documents, and changes that are only visual, leave the current
			// lists as they are.
			if (e.Document is TAction && !e.OnlyVisualChanges) {
				Clear();
			}
		}

		private void Clear() {
			Reset();
			RaiseActionTypesChanged();
		}

		protected abstract IMicroflowActionType CreateMicroflowActionType(TAction exposedAction);

		protected override IList<IMicroflowActionType> CreateTypes() {
			List<IMicroflowActionType> types = new List<IMicroflowActionType>();

			foreach (TAction exposedAction in GetExposedCodeActions()) {
				types.Add(CreateMicroflowActionType(exposedAction));
			}

			return types;
		}

		protected override IList<IMicroflowActionCategory> CreateCategories() {
			List<IMicroflowActionCategory> categories = new List<IMicroflowActionCategory>();
			
			foreach (TAction exposedAction in GetExposedCodeActions()) {
				string categoryName = exposedAction.MicroflowActionInfo.Category;
				 
				// Categories are de-duplicated by name. If two actions both use category "Utils",
				// only one category is added, by whichever comes first in caption order. Actions
				// with an empty category also share a single entry.
				if (categories.Exists(category => category.Name == categoryName)) {
					continue;
				}
				
				// Actions from other modules are usually drawn as character icon.
				// Moreover, showing icons for odd numbered actions is ugly.
				// So at this point, since we don't care about icons for categories 
				// we set the most generic default icon.
				categories.Add(new MicroflowActionCategory(categoryName, ACTION_CATEGORY_WEIGHT));
			}

			return categories;
		}

		private IEnumerable<TAction> GetExposedCodeActions() {
			// When no project is open, the null-conditional chain yields null and the fallback
			// returns an empty sequence, so both builders produce empty lists instead of throwing.
			return projectManager.Project?.GetDocuments<TAction>().Where(ja => ja.IsExposedAsMicroflowAction).OrderBy(ja => ja.MicroflowActionInfo.Caption)
			       ?? Enumerable.Empty<TAction>();
		}
	}
}
