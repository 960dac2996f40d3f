/*
 * Identifies an entity by the identifier of its parent module plus a name. FromString parses
 * stored text and names ModuleIdentifier as the type of the parent part. GetObjectsInSameScope
 * gives the module's entities as the set an entity name is looked up in. GetDocument resolves the
 * parent module without the cache and returns that module's domain model as the document holding
 * the entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Projects;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Entity")]
    public class EntityIdentifier :
        IdentifierWithParent<
            EntityIdentifier,
            IEntity,
            Core.IModule
        >
    {
        public EntityIdentifier(ModuleIdentifier moduleIdentifier, string name) : base (moduleIdentifier, name)
        { }

        [FromStorage]
        public static EntityIdentifier FromString(string text)
        {
            return FromString<EntityIdentifier>(text, typeof(ModuleIdentifier));
        }

        /// <summary>
        /// Entity names are scoped per module, so lookups by name only search the entities of the
        /// parent module's domain model.
        /// </summary>
        protected override IEnumerable<IEntity> GetObjectsInSameScope(Core.IModule parent)
        {
            return parent.DomainModel.Entities;
        }

        public override Result<IDocument> GetDocument(IHasContext context)
        {
            Result<IIdentifiable> parent = this.ParentId.ResolveUntypedUncached(context);
            return
                parent.Then<IDocument>
                (identifiable =>
                    ((Core.IModule)identifiable).DomainModel
                );
        }
    }
}
