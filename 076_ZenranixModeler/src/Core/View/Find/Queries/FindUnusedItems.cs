/*
 * Finds project items that nothing refers to. It gathers candidates, passes them to the
 * IUsagesProvider, and lists each item the provider reports as unused in a one-column result set.
 * Candidates come from each module selected by ModuleTypeFilter.Normal: entities, attributes,
 * associations, cross associations and documents not used implicitly. Every ICanBeUnused object in
 * the project is added as well.
 */
namespace Zenranix.Modeler.Core.View.Find.Queries
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Common;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.DomainModels;
    using Zenranix.Modeler.Internationalization;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Storage;
    using Zenranix.Modeler.Utility;

    public class FindUnusedItems : FindQueryBase
    {
        private readonly IProject project;

        private readonly IUsagesProvider usagesProvider;

        public FindUnusedItems([NotNull] IProject project, IUsagesProvider usagesProvider)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
            this.usagesProvider = usagesProvider;
        }

        public override LocalizableString SearchText => "unused items";

        public override FindResultSet PerformQuery()
        {
            FindResultSet findResultSet = new FindResultSet("Element");

            // Every item the provider returns must be an IDocumentObject, because Cast throws
            // InvalidCastException otherwise.
            IEnumerable<IDocumentObject> unusedElements =
                this.usagesProvider.GetUnusedIdentifiables(
                    project: this.project,
                    elements: this.GetAllCanBeUnusedIdentifiables()).Cast<IDocumentObject>();

            foreach (IDocumentObject document in unusedElements)
            {
                // Each result points at the item's document and at the item itself, with text
                // showing the item's type and name with an icon.
                findResultSet.Add(
                    new FindResult(document.GetDocument(), document).WithText(document.TypeAndName(includeIcon: true)));
            }

            return findResultSet;
        }

        private List<IIdentifiable> GetAllCanBeUnusedIdentifiables()
        {
            List<IIdentifiable> canBeUnused = new List<IIdentifiable>();

            IEnumerable<IModule> modules =
                this.project.GetModules(ModuleTypeFilter.Normal, AppStoreModuleFilter.All);
            foreach (IModule module in modules)
            {
                // these are potentially unused
                foreach (IEntity entity in module.DomainModel.Entities)
                {
                    canBeUnused.Add(entity);
                    canBeUnused.AddRange(entity.Attributes);
                }

                canBeUnused.AddRange(module.DomainModel.Associations);
                canBeUnused.AddRange(module.DomainModel.CrossAssociations);

                // Documents flagged UsedImplicitly are left out, so they are never reported.
                canBeUnused.AddRange(
                    ((IFolder)module).GetDocuments(true, false)
                    .Where(d => d.UsedImplicitly == false));
            }

            // Taken from the whole project rather than from the module loop, so this may include
            // objects outside the modules gathered above.
            canBeUnused.AddRange(this.project.GetAllStorageObjects<ICanBeUnused>());

            return canBeUnused;
        }
    }
}
