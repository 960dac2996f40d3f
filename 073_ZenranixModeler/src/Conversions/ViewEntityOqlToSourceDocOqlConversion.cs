/*
 * One-time conversion that gives OQL view entities in source and protected modules their own
 * ViewEntitySourceDocument. It collects OqlViewEntitySource objects from the domain models, then
 * adds a document named after the entity to its module, holding the old OQL. It links that
 * document back through SourceDocumentId and finally calls FixIDs on every impacted module.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Conversions
{
    public class ViewEntityOqlToSourceDocOqlConversion : OneTimeConversionBase
    {
        public override string Name => "ViewEntityOqlToSourceDocOqlConversion";

        public override void Convert(IProject project)
        {
            var impactedModules =
                project.GetModules(ModuleTypeFilter.Source | ModuleTypeFilter.Protected, AppStoreModuleFilter.Both) ?? new IModule[0];

            var oqlViewEntitySourcesWithoutSourceDocument = impactedModules
                .SelectMany(m => m.DomainModel.Entities)
                .Select(e => e.Source as OqlViewEntitySource)
                .WhereNotNull()
                .ToList();

            // When no OQL view sources exist, FixIDs is skipped as well.
            if (!oqlViewEntitySourcesWithoutSourceDocument.Any())
            {
                return;
            }

            foreach (var source in oqlViewEntitySourcesWithoutSourceDocument)
            {
                // Sources that already have a document, or no containing entity, are skipped, so a
                // second run adds no duplicate documents.
                if (source.Container != null && source.SourceDocumentId is null)
                {
                    var entity = source.Container;
                    var folder = (IFolder)entity.GetModule();
                    var sourceDocument = new ViewEntitySourceDocument(folder, entity.Name) {Oql = source.OldOql};
                    folder.AddDocument(sourceDocument);
                    source.SourceDocumentId = sourceDocument.Identifier;
                }
            }

            foreach (var module in impactedModules)
            {
                FixIDs(module);
            }
        }
    }
}
