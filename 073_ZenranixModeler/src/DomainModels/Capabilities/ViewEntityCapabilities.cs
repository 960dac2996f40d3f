using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Capabilities;

/// <summary>
/// Capabilities for entities that are backed by a query (view entities).
/// </summary>
internal class ViewEntityCapabilities : IEntityCapabilities
{
    private readonly ViewEntitySource source;

    /// <summary>
    /// Every answer here is fixed. Create, commit, rollback and delete fail for a view entity. Send
    /// and external delete fail because it is not remote. Counting, paging, OQL and every XPath
    /// function succeed. CanWrite and CanOwnAssociation succeed even though no attributes or
    /// associations can be added, there is no ID and nothing is persistable. CanBeDeleted mirrors
    /// CanUseDeleteAction, so changing one changes both.
    /// </summary>
    internal ViewEntityCapabilities(ViewEntitySource source)
    {
        this.source = source;
    }

    /// <see cref="IEntityCapabilities" />
    public bool IsCountable => true;

    /// <see cref="IEntityCapabilities" />
    public bool IsTopSupported => true;

    /// <see cref="IEntityCapabilities" />
    public bool IsSkipSupported => true;

    /// <see cref="IEntityCapabilities" />
    public bool IsFilterableByIdentifier => true;

    /// <see cref="IEntityCapabilities" />
    public bool HasPersistable => false;
    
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
    public bool CanHaveGeneralization => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanHaveSpecialization => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAttributes => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanBeAssociated => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAssociations => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanPasteAttributes => false;

    /// <see cref="IEntityCapabilities" />
    public bool CanAddAssociation(IEntity toEntity) => false;

    /// <see cref="IEntityCapabilities" />
    public bool HasID => false;

    /// <see cref="IEntityCapabilities" />
    public Result CanOwnAssociation(IEntity otherSide) => Result.Success();
        
    /// <see cref="IEntityCapabilities" />
    public Result CanHaveAccessRuleXPathConstraints => Result.Success();

    /// <see cref="IEntityCapabilities" />
    public Result CanWrite => Result.Success();

    /// <see cref="IEntityCapabilities" />
    public Result CanCreate => Result.Failure(", because it is a view entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanCommit => Result.Failure(", because it is a view entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanRollback => Result.Failure(", because it is a view entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanBeSent => Result.Failure(", because it is not a remote entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanBeDeleted => CanUseDeleteAction;

    /// <see cref="IEntityCapabilities" />
    public Result CanUseDeleteAction => Result.Failure(", because it is a view entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanUseDeleteExternalAction => Result.Failure(", because it is not a remote entity");

    /// <see cref="IEntityCapabilities" />
    public Result CanBeUsedInOql => Result.Success();

    /// <see cref="IEntityCapabilities" />
    public Result SupportsXPathFunction(string function) => Result.Success();
}
