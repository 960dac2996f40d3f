/*
 * Supplies microflow action types and their toolbox categories from the consumed app services in
 * the open project. Both lists are built from the project's ConsumedAppService documents: one
 * category per service and one action type per service action. Types and categories are linked by
 * a shared category name, which both sides compute from the same list. The provider is Reset and
 * RaiseActionTypesChanged fires when the project structure changes, the project closes, or any
 * consumed app service's contents change. The onlyVisualChanges flag is not consulted, so
 * visual-only edits trigger this as well.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	class AppServiceMicroflowActionProvider : MicroflowActionProvider
	{
		/// <summary>
		/// Weight given to every app service category.
		/// </summary>
		private const int ACTION_CATEGORY_WEIGHT = 8;
		private readonly IProjectManager projectManager;

		public AppServiceMicroflowActionProvider([NotNull] IProjectManager projectManager)
		{
			if (projectManager == null)
			{
				throw new System.ArgumentNullException("projectManager");
			}
			this.projectManager = projectManager;
			projectManager.ProjectStructureChanged += Clear;
			projectManager.ProjectDocumentContentsChanged += e => OnProjectDocumentContentsChanged(e.Document as Common.IDocument, e.OnlyVisualChanges);
			projectManager.ProjectClosed += (p, b) => Clear();
		}

		private void OnProjectDocumentContentsChanged(Common.IDocument document, bool onlyVisualChanges)
		{
			if (document is ConsumedAppService)
			{
				Clear();
			}
		}

		private void Clear()
		{
			Reset();
			RaiseActionTypesChanged();
		}

		protected override IList<IMicroflowActionType> CreateTypes()
		{
			var consumedAppServices = GetConsumedAppServices();
			var actionTypes = new List<IMicroflowActionType>();

			foreach (var appService in consumedAppServices)
			{
				var categoryName = GetCategoryName(appService, consumedAppServices);
				foreach (var action in appService.Actions)
				{
					actionTypes.Add(new AppServiceActionType(action, categoryName));
				}
			}

			return actionTypes;
		}

		protected override IList<IMicroflowActionCategory> CreateCategories()
		{
			var consumedAppServices = GetConsumedAppServices();
			var categories = new List<IMicroflowActionCategory>();

			foreach (var consumedAppService in consumedAppServices)
			{
				categories.Add(new AppServiceActionCategory
				{
					Name = GetCategoryName(consumedAppService, consumedAppServices),
					Icon = consumedAppService.Image,
					Weight = ACTION_CATEGORY_WEIGHT
				});
			}

			return categories;
		}

		private IList<ConsumedAppService> GetConsumedAppServices()
		{
			// With no open project an empty list is returned, so no types or categories are
			// produced.
			return projectManager.Project?.GetDocuments<ConsumedAppService>(false, false).ToList() ??
			       Enumerable.Empty<ConsumedAppService>().ToList();
		}

		private static string GetCategoryName(ConsumedAppService consumedAppService, IEnumerable<ConsumedAppService> consumedAppServices)
		{
			var caption = consumedAppService.Caption;

			// Services sharing a caption get a 1-based suffix by their position in the given list.
			// With three services captioned "Orders", the second becomes "Orders (2)". A unique
			// caption is returned unchanged.
			var sameNameAppServices = consumedAppServices.Where(c => c.Caption == caption).ToList();
			if (sameNameAppServices.Count > 1)
			{
				var index = sameNameAppServices.IndexOf(consumedAppService);
				caption = $"{caption} ({index + 1})";
			}

			return caption;
		}
	}
}
