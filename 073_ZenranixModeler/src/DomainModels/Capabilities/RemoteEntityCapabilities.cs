/*
 * Answers capability questions for an entity whose data comes from a RemoteEntitySource.
 * Structural answers are fixed: no generalization, specialization, index or event-handler edits,
 * but attributes and associations can be added. Query flags pass straight through from the source,
 * and the Result members combine the entity's Persistable flag with source flags. Results are
 * built with Result.Conditional, which passes when its condition holds and otherwise fails with
 * the given reason, each reason starting with ', because'. CanBeDeleted tries the plain delete
 * action first and falls back to the external delete action through OrElse.
 */
using System.Linq;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Capabilities;

/// <summary>
/// Capabilities for entities that are exposed as remote entity (external entity) on another
/// Zenranix application through a Published REST service, a Published OData service or a Consumed OData service.
/// </summary>
internal class RemoteEntityCapabilities : IEntityCapabilities
{
    /// <summary>
    /// Provides the owning entity and the per-service flags. Members read it on every call, so
    /// later changes to the source take effect at once.
    /// </summary>
    private readonly RemoteEntitySource source;

    internal RemoteEntityCapabilities(RemoteEntitySource source) { this.source = source; }

    /// <summary>
    /// Entity and IsPersistable are re-read from the source on each use.
    /// </summary>
    private IEntity Entity => source.Container;
    /// <summary>
    /// A persistable external entity fails CanCommit and CanUseDeleteAction. For example, with
    /// Persistable true and source.IsDeletable true, CanUseDeleteExternalAction succeeds, so the
    /// delete-action failure points to the 'Delete external object' activity instead.
    /// </summary>
    private bool IsPersistable => Entity.Persistable;

    /// <see cref="IEntityCapabilities" />
    public bool IsCountable => source.IsCountable;

    /// <see cref="IEntityCapabilities" />
    public bool IsFilterableByIdentifier => source.IsFilterableByIdentifier;
    
    /// <see cref="IEntityCapabilities" />
    public bool IsTopSupported => source.IsTopSupported;

    /// <see cref="IEntityCapabilities" />
    public bool IsSkipSupported => source.IsSkipSupported;

    /// <see cref="IEntityCapabilities" />
    public bool CanHaveGeneralization => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanHaveSpecialization => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAttributes => true;

    /// <see cref="IEntityCapabilities" />
    public bool CanBeAssociated => true;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAssociations => true;

    /// <see cref="IEntityCapabilities" />
    public bool CanPasteAttributes => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAssociation(IEntity toEntity)
    {
        // Blocked only when both ends are external; one local end is enough.
        return !toEntity.IsRemote;
    }

    /// <see cref="IEntityCapabilities" />
    public Result CanOwnAssociation(IEntity otherSide)
    {
        // Ownership follows otherSide.IsRemote, so it passes only when the other end is also
        // remote.
        return Result.Conditional(otherSide.IsRemote, ", because it is an external entity");
    }

    /// <see cref="IEntityCapabilities" />
    public bool HasPersistable => true;
    
    /// <see cref="IEntityCapabilities" />
    public bool HasSystemMembers => false;
    
    /// <see cref="IEntityCapabilities" />
    public bool CanEdit => true;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditIndexes => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditPersistable => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditAccessRules => true;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditEventHandlers => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditSystemMembers => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanEditValidationRules => false;

    /// <see cref="IEntityCapabilities" />
    public bool HasID => true;

    /// <see cref="IEntityCapabilities" />
    public Result CanBeSent => Result.Conditional(source.CanBeSent, ", because it is an external entity without that capability");

    /// <see cref="IEntityCapabilities" />
    public Result CanCreate => Result.Conditional(source.IsCreatable || source.AllowCreateChangeLocally, ", because it is an external entity without that capability");

    /// <see cref="IEntityCapabilities" />
    public Result CanBeDeleted => CanUseDeleteAction.OrElse(() => CanUseDeleteExternalAction);

    /// <see cref="IEntityCapabilities" />
    public Result CanUseDeleteAction => IsPersistable
        ? Result.Failure(CanUseDeleteExternalAction.Successful
                ? ", because it is an external entity. Use the 'Delete external object' activity instead"
                : ", because it is an external entity")
        : Result.Success();

    /// <see cref="IEntityCapabilities" />
    public Result CanUseDeleteExternalAction => 
        Result.Conditional(IsPersistable, ", because it is an external non-persistable entity").And(
        Result.Conditional(source.IsDeletable, ", because it is an external entity without that capability"));

    /// <see cref="IEntityCapabilities" />
    public Result CanCommit => IsPersistable
        ? Result.Failure(CanBeSent.Successful
            ? ", because it is an external entity. Use the 'Send external object' activity instead"
            : ", because it is an external entity")
        : Result.Success();

    /// <see cref="IEntityCapabilities" />
    public Result CanRollback => 
        Result.Failure(", because it is an external entity");

    /// <summary>
    /// SupportsXPathFunction matches these names exactly and case-sensitively. Besides date-part
    /// and aggregate functions, the list includes the arithmetic operators +, -, *, div and mod.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> unsupportedXPathFunctions = new System.Collections.Generic.List<string>
    {
        "day-of-year-from-dateTime",
        "weekday-from-dateTime",
        "week-from-dateTime",
        "avg",
        "max",
        "min",
        "sum",
        "count",
        "+",
        "-",
        "*",
        "div",
        "mod"
    };

    /// <see cref="IEntityCapabilities" />
    public Result SupportsXPathFunction(string function)
        => Result.Conditional(!unsupportedXPathFunctions.Contains(function), ", because it is an external entity");
    
    /// <see cref="IEntityCapabilities" />
    public Result CanWrite => 
        Result.Conditional(!AnyComplex(), ", because it contains attributes of a complex type")
        .And(() => Result.Conditional(CanWriteEntity(), ", because it cannot be written to"));

    /// <summary>
    /// The entity is writable when the source allows creation, allows local create or change, or at
    /// least one attribute or association is writable.
    /// </summary>
    private bool CanWriteEntity() => source.IsCreatable || source.AllowCreateChangeLocally || CanWriteAttributesOrAssociations();
    
    private bool CanWriteAttributesOrAssociations()
    {
        // An attribute with no value object counts as writable. Associations are taken with
        // GetAssociations(true, Normal, All), and each is checked from this entity's side.
        return Entity.Attributes.Any(x => x.Value == null || x.Value.IsUpdatable || x.Value.IsCreatable)
               || Entity.GetAssociations(true, AssociationDirection.Normal, AllowedAssociationType.All)
                   .Any(a => a.Capabilities.CanWriteFromTheSideOf(Entity).Successful);
    }
    
    /// <summary>
    /// True when any attribute's value reports IsComplex; CanWrite then fails with the complex-type
    /// reason.
    /// </summary>
    bool AnyComplex()
        => Entity.Attributes.Any(x => x.Value.IsComplex);

    /// <see cref="IEntityCapabilities" />
    public Result CanBeUsedInOql => Result.Failure(", because it is an external entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanHaveAccessRuleXPathConstraints => 
        Result.Conditional(source.SupportsAccessRuleConstraints, ", because it is a non materialized entity");
}
