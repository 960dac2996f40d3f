/*
 * Declares the service that checks whether an entity can move to another module and performs the
 * move.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.DomainModels
{
    public interface IEntityMover
    {
        /// <summary>
        /// The reason is passed by ref, so a failed check can return an explanation along with
        /// false.
        /// </summary>
        bool CanMoveEntity(IEntity entity, ref string reason);
        bool CanMoveEntityTo(IEntity entity, Core.IModule module, ref string reason);
        List<IdentifierRename> MoveEntity(IEntity oldEntity, Core.IModule newModule, bool applyChanges);
        void MoveEntityAndSave(IEntity oldEntity, Core.IModule newModule);
    }
}
