/*
 * Identifies an entity by its module's identifier plus the entity name. Parsing from stored text
 * goes through the base FromString with ModuleIdentifier as the parent type. All entities of the
 * parent module's domain model are treated as objects in the same scope.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UIName("Entity")]
    public class EntityIdentifier : IdentifierWithParent<EntityIdentifier, IEntity, IModule>
    {
        public EntityIdentifier(ModuleIdentifier moduleIdentifier, string name) : base(moduleIdentifier, name)
        {
        }

        [FromStorage]
        public static new EntityIdentifier FromString(string text)
        {
            return FromString<EntityIdentifier>(text, typeof (ModuleIdentifier));
        }

        protected override IEnumerable<IEntity> GetObjectsInSameScope(IModule parent)
        {
            return parent.DomainModel.Entities;
        }
    }
}
