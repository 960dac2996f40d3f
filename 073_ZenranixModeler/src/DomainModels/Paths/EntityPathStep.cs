/*
 * An immutable pair of association identifier and target entity identifier forming one step of an
 * entity path. Equality and hashing use both identifiers. Resolve checks the step against a
 * starting entity in the model, and ToRef turns the step into a reference step.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public sealed class EntityPathStep
    {
        [NotNull]
        private readonly AssociationIdentifier associationId;
        [NotNull]
        private readonly EntityIdentifier entityId;

        public EntityPathStep(AssociationIdentifier associationId, EntityIdentifier entityId)
        {
            this.associationId = associationId;
            this.entityId = entityId;
        }

        public AssociationIdentifier AssociationId
        {
            get { return associationId; }
        }

        public EntityIdentifier EntityId
        {
            get { return entityId; }
        }

        #region Equality

        public override bool Equals(object obj)
        {
            // The type test also handles null, returning false.
            if (!(obj is EntityPathStep)) return false;

            var that = (EntityPathStep) obj;
            return this.associationId.Equals(that.associationId) &&
                   this.entityId.Equals(that.EntityId);
        }

        public override int GetHashCode()
        {
            // Combines the same two hashes that Equals compares, keeping equal steps hashed alike.
            return HashUtil.Combine(this.associationId.GetHashCode(), this.entityId.GetHashCode());
        }

        #endregion

        /// <summary>
        /// Computes whether this step is "semantically valid" within a model.
        /// </summary>
        public Result<IEntity> Resolve(IHasContext context, IEntity startObject,
            AssociationDirection direction = AssociationDirection.Both, bool allowSystemAssocs = true)
        {
            // Looks for an association on the start entity whose identifier matches this step,
            // within the allowed direction and optionally including system associations.
            var association = startObject.GetAssociations(true, direction, AllowedAssociationType.All, allowSystemAssocs)
                .Find(a => a.Identifier.Equals(associationId));
            if (association == null)
            {
                return Result.Failure<IEntity>("{0} has no association '{1}'.",
                    Description.TypeAndName(startObject, false, true), associationId);
            }

            // The entity at the far end of the association as seen from the start entity.
            var otherSide = association.OtherSide(startObject);
            if (otherSide == null)
            {
                return Result.Failure<IEntity>("The other side of {0} does not exist.",
                    Description.TypeAndName(association, true, true));
            }

            // The target must resolve in the context.
            var endObject = entityId.Resolve<IEntity>(context);
            if (endObject == null)
            {
                return Result.Failure<IEntity>("");
            }

            // The target may be the association's other side or any specialization of it, so a
            // step can narrow to a subtype.
            if (!endObject.IsSpecializationOf(otherSide))
            {
                return Result.Failure<IEntity>("{0} does not lead to {1}.",
                    Description.TypeAndName(association, false, true),
                    Description.TypeAndName(endObject, true, true));
            }

            return Result.Success(endObject);
        }

        public EntityRefStep ToRef()
        {
            // The created reference step gets no container.
            return new EntityRefStep(null, AssociationId, EntityId);
        }
    }
}
