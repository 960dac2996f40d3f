/*
 * Removes the non-persistable entities used as input or output of an ML mapping document when
 * nothing else uses them. The public method reads the input and output entity identifiers and
 * skips either one when it is absent. It hands each identifier to a private helper, which resolves
 * the entity, counts its usages in the project and deletes it on the GUI thread inside one
 * undoable step.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using System.Linq;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    [Service]
    public class MLMappingDocumentCleaner : IMLMappingDocumentCleaner
    {
        private readonly Zenranix.Modeler.Common.IUsagesProvider usagesCollector;

        private readonly IGuiThreadExecutor guiThreadExecutor;

        public MLMappingDocumentCleaner(Zenranix.Modeler.Common.IUsagesProvider usagesCollector, IGuiThreadExecutor guiThreadExecutor)
        {
            this.usagesCollector = usagesCollector;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public void DeleteRelatedNonPersistableEntities(IMLMappingDocument doc)
        {
            if (doc.MlModelMappings?.Input?.EntityId is { } inputEntityId)
            {
                DeleteNonPersistableEntities(doc, inputEntityId);
            }

            if (doc.MlModelMappings?.Output?.EntityId is { } outputEntityId)
            {
                DeleteNonPersistableEntities(doc, outputEntityId);
            }
        }

        private void DeleteNonPersistableEntities(IMLMappingDocument doc, EntityIdentifier entityId)
        {
            // The identifier is resolved without caching. Anything that is not a non-persistable
            // entity is left alone, including a persistable entity.
            var resolvedValue = entityId.ResolveUntypedUncached(doc).Value;
            if (resolvedValue is Zenranix.Modeler.DomainModels.IEntity { Persistable: false } entity)
            {
                IProject project = doc.GetProject();
                // Deletion goes ahead only when at most one usage is found, so an entity that is
                // also referenced elsewhere is kept.
                if (usagesCollector.GetUsagesOf(entity, project, true, false).Count() <= 1)
                {
                    guiThreadExecutor.Execute(delegate
                    {
                        var container = entity.Container;
                        // The container is read before the delete runs, so the undo step is
                        // recorded against the container that the entity is removed from.
                        return UndoManager.Do(container, "delete", delegate
                        {
                            entity.Container.DeleteEntity(entity);
                        });
                    });
                }
            }
        }
    }
}
