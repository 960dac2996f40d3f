/*
 * Works out what an entity may do in the modeler as a chain of capability objects.
 * EntityCapabilities grants nearly everything and is used when the entity's source supplies no
 * capabilities. For wraps that base in one decorator for each restricting trait of the entity.
 * Each decorator derives from WrappedEntityCapabilities and overrides only the members it narrows.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Capabilities
{
    public sealed class EntityCapabilities : IEntityCapabilities
    {
        /// <summary>
        /// Wrappers are applied in a fixed order: generalization, non-persistable, system module,
        /// then read-only. Each one encloses the previous result. For example, a generalized,
        /// non-persistable entity yields NonPersistableEntityCapabilities around
        /// GeneralizedEntityCapabilities around the source or default capabilities.
        /// </summary>
        public static IEntityCapabilities For(IEntity entity) {
            // A null Source, or a source whose Capabilities is null, falls back to a fresh
            // instance of this class.
            var capabilities = entity.Source?.Capabilities ?? new EntityCapabilities();

            // Any base other than NoGeneralization counts as generalized, which turns off editing
            // of system members.
            if (!(entity.GeneralizationBase is NoGeneralization)) {
                capabilities = new GeneralizedEntityCapabilities(capabilities);
            }
            if (!entity.Persistable) {
                capabilities = new NonPersistableEntityCapabilities(capabilities);
            }
            if (entity.GetModule().Type == ModuleType.System) {
                capabilities = new SystemModuleEntityCapabilities(capabilities, entity);
            }
            if (!entity.Container.Editable) {
                capabilities = new ReadOnlyEntityCapabilities(capabilities);
            }
            return capabilities;
        }

        /// <summary>
        /// Every value below is permissive except the two external-entity checks. Restrictions come
        /// only from the wrapper classes.
        /// </summary>
        public bool IsCountable => true;

        public bool IsTopSupported => true;

        public bool IsSkipSupported => true;

        public bool IsFilterableByIdentifier => true;

        public bool HasPersistable => true;

        public bool HasSystemMembers => true;

        public bool CanEdit => true;

        public bool CanEditIndexes => true;

        public bool CanEditPersistable => true;

        public bool CanEditAccessRules => true;

        public bool CanEditEventHandlers => true;

        public bool CanEditSystemMembers => true;

        public bool CanEditValidationRules => true;

        public bool CanHaveGeneralization => true;

        public bool CanHaveSpecialization => true;

        public bool CanAddAttributes => true;

        public bool CanBeAssociated => true;

        public bool CanAddAssociations => true;

        /// <summary>
        /// Follows CanAddAttributes rather than being fixed. ReadOnlyEntityCapabilities still
        /// overrides both.
        /// </summary>
        public bool CanPasteAttributes => CanAddAttributes;

        /// <summary>
        /// The target entity is ignored here, so only the general association flag decides.
        /// </summary>
        public bool CanAddAssociation(IEntity toEntity) => CanAddAssociations;

        public Utility.Result CanOwnAssociation(IEntity otherSide) => Utility.Result.Success();

        public bool HasID => true;

        public Utility.Result CanHaveAccessRuleXPathConstraints => Utility.Result.Success();

        public Utility.Result CanWrite => Utility.Result.Success();

        public Utility.Result CanCreate => Utility.Result.Success();

        public Utility.Result CanCommit => Utility.Result.Success();

        public Utility.Result CanRollback => Utility.Result.Success();

        public Utility.Result CanBeSent => Utility.Result.Failure(", because it is not an external entity");

        /// <summary>
        /// Combines the ordinary and external delete checks with OrElse. The external check is
        /// passed as a lambda, so OrElse controls whether it is evaluated.
        /// </summary>
        public Utility.Result CanBeDeleted => CanUseDeleteAction.OrElse(() => CanUseDeleteExternalAction);

        public Utility.Result CanUseDeleteAction => Utility.Result.Success();

        public Utility.Result CanUseDeleteExternalAction => Utility.Result.Failure(", because it is not an external entity");

        public Utility.Result CanBeUsedInOql => Utility.Result.Success();

        public Utility.Result SupportsXPathFunction(string function) => Utility.Result.Success();
    }

    internal class GeneralizedEntityCapabilities : WrappedEntityCapabilities
    {
        internal GeneralizedEntityCapabilities(IEntityCapabilities wrappedCapabilities) : base(wrappedCapabilities) { }
        public override bool CanEditSystemMembers => false;
    }

    internal class NonPersistableEntityCapabilities : WrappedEntityCapabilities
    {
        internal NonPersistableEntityCapabilities(IEntityCapabilities wrappedCapabilities) : base(wrappedCapabilities) { }
        public override bool CanEditValidationRules => false;
        public override bool CanEditIndexes => false;

        /// <summary>
        /// And-combines the wrapped result with a failure naming non-persistability, rather than
        /// replacing the wrapped result outright.
        /// </summary>
        public override Utility.Result CanBeUsedInOql => base.CanBeUsedInOql
            .And(Utility.Result.Failure(", because it is a non-persistable entity"));
    }

    internal class ReadOnlyEntityCapabilities : WrappedEntityCapabilities
    {
        internal ReadOnlyEntityCapabilities(IEntityCapabilities wrappedCapabilities) : base(wrappedCapabilities) { }
        /// <summary>
        /// Turns off every edit and add permission. This includes CanPasteAttributes, which is
        /// overridden explicitly instead of following CanAddAttributes, and the per-target
        /// CanAddAssociation.
        /// </summary>
        public override bool CanEdit => false;
        public override bool CanEditSystemMembers => false;
        public override bool CanEditPersistable => false;
        public override bool CanEditValidationRules => false;
        public override bool CanEditEventHandlers => false;
        public override bool CanEditIndexes => false;
        public override bool CanEditAccessRules => false;
        public override bool CanAddAttributes => false;
        public override bool CanAddAssociations => false;
        public override bool CanPasteAttributes => false;
        public override bool CanAddAssociation(IEntity toEntity) => false;
    }
}
