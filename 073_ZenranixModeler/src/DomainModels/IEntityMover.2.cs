namespace Zenranix.Modeler.DomainModels
{
    using System.Collections.Generic;

    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;

    /// <summary>
    /// Used for moving an Entity between two domainmodels
    /// </summary>
    public interface IEntityMover
    {
        /// <summary>
        /// Checks if we are allowed to move the entity. This is not the same as if we are allowed to change the entity
        /// </summary>
        bool CanMoveEntity(IEntity entity, ref string reason);

        /// <summary>
        /// Checks if we are allowed to move the entity to another module. This is also dependant on if the entity is remote to the source module
        /// </summary>
        bool CanMoveEntityTo(IEntity entity, IModule module, ref string reason);

        /// <summary>
        /// Moves the entity. Returns the list of expected identifier renames that will happen to microflows and associations
        /// </summary>
        List<IdentifierRename> MoveEntity(IEntity oldEntity, IModule newModule, bool applyChanges);

        /// <summary>
        /// Moves the entity and performs server validations. Allow checks for the constraints
        /// </summary>
        void MoveEntityAndSave(IEntity oldEntity, IModule newModule);
    }
}
