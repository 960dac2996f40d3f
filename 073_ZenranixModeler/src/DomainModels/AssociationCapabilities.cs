/*
 * Decides what may be edited, deleted, written or queried for one association, based on its
 * source, the remoteness of its ends and whether its container is editable. Nothing is cached;
 * every member reads the association's current state. Failing results carry a reason fragment that
 * begins with ", because".
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.DomainModels
{
    public class AssociationCapabilities : IAssociationCapabilities
    {
        private readonly IAssociation container;

        public AssociationCapabilities(IAssociation container)
        {
            this.container = container;
        }

        /// <summary>
        /// An association counts as a view association when its source is an
        /// OqlViewAssociationSource.
        /// </summary>
        private bool IsViewAssociation => container.Source is OqlViewAssociationSource;

        public bool CanEdit => container.Container.Editable;

        /// <summary>
        /// Owner, type and delete behavior are editable only in an editable container, outside view
        /// associations and outside remote-to-remote links.
        /// </summary>
        public bool CanEditOwnerAndType => CanEdit && !IsViewAssociation && !container.IsRemoteToRemote;

        public bool CanEditDeleteBehavior => CanEdit && !IsViewAssociation && !container.IsRemoteToRemote;

        public IEnumerable<DeletingBehavior> PossibleChildDeletingBehaviors()
        {
            yield return DeletingBehavior.DeleteMeButKeepReferences;
            // The child list always starts with keep-references. A remote child or a view
            // association stops it there; otherwise delete-and-references and
            // delete-if-no-references follow.
            if ((container.ChildEntity?.IsRemote ?? false) || IsViewAssociation)
                yield break;
            yield return DeletingBehavior.DeleteMeAndReferences;
            yield return DeletingBehavior.DeleteMeIfNoReferences;
        }

        public IEnumerable<DeletingBehavior> PossibleParentDeletingBehaviors()
        {
            yield return DeletingBehavior.DeleteMeButKeepReferences;
            if (IsViewAssociation)
                yield break;
            // A missing child counts as remote here, unlike in the child list, so
            // delete-and-references is offered only for an existing local child. A local child
            // outside views gives three options; a remote or missing one gives keep-references and
            // delete-if-no-references.
            if (!(container.ChildEntity?.IsRemote ?? true))
                yield return DeletingBehavior.DeleteMeAndReferences;
            yield return DeletingBehavior.DeleteMeIfNoReferences;
        }

        public Result CanWriteFromTheSideOf(IEntity entity)
        {
            if (entity == null)
                return Result.Failure(", because the entity is not found");

            if (container.Source == null)
                return Result.Conditional(!container.IsRemoteToRemote, ", because association is not writable");

            // An entity whose remote source allows local creation and changes may write from
            // either side, whatever the association source says.
            var allowCreateChangeLocally =
                (entity.Source as RemoteEntitySource)?.AllowCreateChangeLocally == true;

            // The parent side is tested first, so an entity that passes both tests is judged by
            // the parent flags.
            if (entity.IsParentOf(container, true))
            {
                return Result.Conditional(allowCreateChangeLocally || container.Source.UpdatableFromParent || container.Source.CreatableFromParent,
                    ", because the association is not writable from the parent side");
            }

            if (entity.IsChildOf(container, true))
            {
                return Result.Conditional(allowCreateChangeLocally || container.Source.UpdatableFromChild || container.Source.CreatableFromChild,
                    ", because the association is not writable from the child side");
            }

            return Result.Failure(", because write access of the association could not be determined");
        }

        public Result CanBeUsedInOql
        {
            get
            {
                // The parent is checked before the child, and the failure names the first end that
                // cannot be used; a missing child counts as success.
                var parentResult = container.Parent.Capabilities.CanBeUsedInOql;
                if (parentResult.Failed)
                {
                    return Result.Failure(
                        ", because {0} cannot be used in OQL{1}", container.Parent, parentResult.ErrorMessage);
                }

                var childResult = container.ChildEntity?.Capabilities.CanBeUsedInOql ?? Result.Success();
                if (childResult.Failed)
                {
                    return Result.Failure(
                        ", because {0} cannot be used in OQL{1}", container.ChildEntity, childResult.ErrorMessage);
                }

                return Result.Success();
            }
        }

        /// <summary>
        /// With no source, the association is navigable in both directions.
        /// </summary>
        public Navigability Navigability => container.Source?.Navigability ?? DomainModels.Navigability.BothDirections;
    }
}
