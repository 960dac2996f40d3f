using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Capabilities;

/// <summary>
/// Wrapper around entity capabilities
/// </summary>
/// <remarks>
/// Wrappers are used to refine a set of other entity capabilities.
/// This class is useful when creating a new set of capabilities with one or more overridden values.
/// </remarks>
internal abstract class WrappedEntityCapabilities : IEntityCapabilities
{
    /// <summary>
    /// Every member a subclass does not override forwards to this set, so a subclass overrides only
    /// what it refines.
    /// </summary>
    private readonly IEntityCapabilities wrappedCapabilities;

    /// <summary>
    /// Wrappers can wrap other wrappers, so refinements stack and the outermost override wins. The
    /// wrapped set must not be null, because every forwarding member reads it directly.
    /// </summary>
    protected WrappedEntityCapabilities(IEntityCapabilities wrappedCapabilities)
    {
        this.wrappedCapabilities = wrappedCapabilities;
    }

    /// <see cref="IEntityCapabilities" />
    public virtual bool IsCountable => wrappedCapabilities.IsCountable;

    /// <see cref="IEntityCapabilities" />
    public virtual bool IsFilterableByIdentifier => wrappedCapabilities.IsFilterableByIdentifier;

    /// <see cref="IEntityCapabilities" />
    public virtual bool IsTopSupported => wrappedCapabilities.IsTopSupported;

    /// <see cref="IEntityCapabilities" />
    public virtual bool IsSkipSupported => wrappedCapabilities.IsSkipSupported;

    /// <see cref="IEntityCapabilities" />
    public virtual bool HasPersistable => wrappedCapabilities.HasPersistable;
    
    /// <see cref="IEntityCapabilities" />
    public virtual bool HasSystemMembers => wrappedCapabilities.HasSystemMembers;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEdit => wrappedCapabilities.CanEdit;
    
    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditSystemMembers => wrappedCapabilities.CanEditSystemMembers;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditPersistable => wrappedCapabilities.CanEditPersistable;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditValidationRules => wrappedCapabilities.CanEditValidationRules;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditEventHandlers => wrappedCapabilities.CanEditEventHandlers;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditIndexes => wrappedCapabilities.CanEditIndexes;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanEditAccessRules => wrappedCapabilities.CanEditAccessRules;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanHaveGeneralization => wrappedCapabilities.CanHaveGeneralization;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanHaveSpecialization => wrappedCapabilities.CanHaveSpecialization;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanAddAttributes => wrappedCapabilities.CanAddAttributes;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanBeAssociated => wrappedCapabilities.CanBeAssociated;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanAddAssociations => wrappedCapabilities.CanAddAssociations;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanPasteAttributes => wrappedCapabilities.CanPasteAttributes;

    /// <see cref="IEntityCapabilities" />
    public virtual bool CanAddAssociation(IEntity toEntity) => wrappedCapabilities.CanAddAssociation(toEntity);

    /// <see cref="IEntityCapabilities" />
    public virtual bool HasID => wrappedCapabilities.HasID;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanOwnAssociation(IEntity otherSide) =>
        wrappedCapabilities.CanOwnAssociation(otherSide);

    /// <summary>
    /// Forwarded like the rest. Once a subclass overrides it, the wrapped answer is no longer
    /// consulted.
    /// </summary>
    public virtual Result CanHaveAccessRuleXPathConstraints => wrappedCapabilities.CanHaveAccessRuleXPathConstraints;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanCommit => wrappedCapabilities.CanCommit;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanRollback => wrappedCapabilities.CanRollback;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanCreate => wrappedCapabilities.CanCreate;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanBeDeleted => wrappedCapabilities.CanBeDeleted;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanUseDeleteAction => wrappedCapabilities.CanUseDeleteAction;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanUseDeleteExternalAction => wrappedCapabilities.CanUseDeleteExternalAction;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanWrite => wrappedCapabilities.CanWrite;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanBeSent => wrappedCapabilities.CanBeSent;

    /// <see cref="IEntityCapabilities" />
    public virtual Result CanBeUsedInOql => wrappedCapabilities.CanBeUsedInOql;

    /// <see cref="IEntityCapabilities" />
    public virtual Result SupportsXPathFunction(string function) => wrappedCapabilities.SupportsXPathFunction(function);
}
