/*
 * An entity path with no steps that points straight at one entity. The entity is both the start
 * and the endpoint, so it has one identifier, no association types to check, and a direct
 * reference.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Paths
{
    public class RootEntityPath : EntityPath
    {
        [NotNull]
        private readonly EntityIdentifier entityId;

        public RootEntityPath([NotNull] IEntity enclosingEntity)
            : this(enclosingEntity.Identifier)
        {
        }

        public RootEntityPath([NotNull] EntityIdentifier entityId)
        {
            // Rejects a null identifier, so EndPointId and the equality members can rely on it.
            Validate.ArgumentNotNull(entityId, nameof(entityId));

            this.entityId = entityId;
        }

        public override bool HasSteps => false;

        public override EntityPath AddStep(EntityPathStep step)
        {
            // The root entity is not kept. The new path consists only of the given step, whose
            // target identifies the new endpoint.
            return new StepsEntityPath(step);
        }

        public override IEnumerable<IIdentifier> Identifiers
        {
            get { yield return this.entityId; }
        }

        public override string ToString()
        {
            return this.entityId.ToString();
        }

        public override string GetDescription()
        {
            return this.entityId.Name;
        }

        public override Result CheckAssociationTypes(IHasContext context, PathAssociationType pathType,
            IEntity contextObject = null)
        {
            // There are no associations to check, so every path type passes.
            return Result.Success();
        }

        public override EntityIdentifier EndPointId
        {
            get { return entityId; }
        }

        public override EntityRef ToRef(IDocumentObject container = null)
        {
            return new DirectEntityRef(container, entityId);
        }

        #region Equality

        private bool Equals(RootEntityPath other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two root paths are equal when they point at the same entity identifier.
            return Equals(other.entityId, entityId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return Equals(obj as RootEntityPath);
        }

        public override int GetHashCode()
        {
            return this.entityId.GetHashCode();
        }

        #endregion
    }
}
