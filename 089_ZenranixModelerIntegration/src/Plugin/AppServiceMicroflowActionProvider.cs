/*
 * Builds one microflow action type for each action of each consumed app service document in the
 * open project, with one category per consumed app service. When the project structure changes,
 * the project closes, or a consumed app service's contents change, Clear calls Reset and raises a
 * change notice, so the next request rebuilds types and categories from the current project.
 * Services with the same caption get a numbered suffix so their category names differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Integration.Plugin
{
    [Service]
    internal class AppServiceMicroflowActionProvider : MicroflowActionProvider
    {
        /// <summary>
        /// Weight given to every app service category. The fixed integration category uses 5.
        /// </summary>
        private const int ACTION_CATEGORY_WEIGHT = 8;
        private readonly IProjectManager projectManager;

        public AppServiceMicroflowActionProvider([NotNull] IProjectManager projectManager)
        {
            if (projectManager == null)
            {
                throw new ArgumentNullException(nameof(projectManager));
            }
            this.projectManager = projectManager;

            projectManager.ProjectStructureChanged += Clear;
            projectManager.ProjectDocumentContentsChanged += OnProjectDocumentContentsChanged;
            // The closed handler ignores both event arguments and just clears.
            projectManager.ProjectClosed += (p, b) => Clear();
        }

        private void OnProjectDocumentContentsChanged(IDocument document)
        {
            // Only edits to consumed app services change the action list. Edits to other documents
            // leave it alone.
            if (document is ConsumedAppService)
            {
                Clear();
            }
        }

        private void Clear()
        {
            // Reset runs before the notice is raised, so listeners reacting to the notice do not
            // get the earlier lists.
            Reset();
            RaiseActionTypesChanged();
        }

        protected override IList<IMicroflowActionType> CreateTypes()
        {
            // Fetched once and passed to every GetCategoryName call, so duplicate numbering is
            // worked out over this same list.
            var consumedAppServices = GetConsumedAppServices();

            var types = new List<IMicroflowActionType>();
            foreach (var consumedAppService in consumedAppServices)
            {
                // This name must equal the one CreateCategories gives the same service. Both
                // compute it the same way, so they agree as long as the project returns documents
                // in the same order in both calls.
                var categoryName = GetCategoryName(consumedAppService, consumedAppServices);
                foreach (var appServiceAction in consumedAppService.Actions)
                {
                    types.Add(new AppServiceActionType(appServiceAction, categoryName));
                }
            }

            return types;
        }

        protected override IList<IMicroflowActionCategory> CreateCategories()
        {
            IList<ConsumedAppService> consumedAppServices = GetConsumedAppServices();
            var categories = new List<IMicroflowActionCategory>();

            foreach (var consumedAppService in consumedAppServices)
            {
                var categoryName = GetCategoryName(consumedAppService, consumedAppServices);
                categories.Add(new AppServiceActionCategory
                {
                    Name = categoryName,
                    Icon = consumedAppService.Image,
                    Weight = ACTION_CATEGORY_WEIGHT
                });
            }

            return categories;
        }

        private IList<ConsumedAppService> GetConsumedAppServices()
        {
            var project = projectManager.Project;
            // With no open project this yields an empty list instead of null, so callers can loop
            // without checking.
            return project?.GetDocuments<ConsumedAppService>().ToList() ?? Enumerable.Empty<ConsumedAppService>().ToList();
        }

        private static string GetCategoryName(ConsumedAppService consumedAppService, IEnumerable<ConsumedAppService> consumedAppServices)
        {
            string name = consumedAppService.Caption;
            // append a number if multiple app services have the same caption
            var consumedAppServicesWithSameCaption = consumedAppServices.Where(c => c.Caption == name).ToList();
            if (consumedAppServicesWithSameCaption.Count > 1)
            {
                // For example, with three services captioned Orders, the second one in list order
                // becomes "Orders (2)". A caption that appears once stays as it is.
                var index = consumedAppServicesWithSameCaption.IndexOf(consumedAppService);
                name = $"{name} ({index + 1})";
            }
            return name;
        }
    }
}
