/*
 * Defines the kinds of member-completion positions as a small type hierarchy under an abstract
 * base that holds no data. Each subclass captures what a consumer needs for its case: an entity
 * (optionally with an association or an associations flag), a FROM element, or a scope. The module
 * variants add a module name. Constructors are internal, so positions are built inside this
 * assembly, and consumers tell them apart by type.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Oql.AutoCompletion;

public abstract class AutoCompletionPosition
{
    protected AutoCompletionPosition()
    {
    }
}

public class EntityMemberPosition : AutoCompletionPosition
{
    public IEntity ContextObject { get; }

    public bool AddAssociations { get; }

    internal EntityMemberPosition(IEntity contextObject, bool addAssociations)
    {
        ContextObject = contextObject;
        AddAssociations = addAssociations;
    }
}

public class TableMemberPosition : AutoCompletionPosition
{
    /// <summary>
    /// Refers to the FROM element node through the Ast namespace prefix, because this file imports
    /// only DomainModels.
    /// </summary>
    public Ast.FromElement FromElement { get; }

    internal TableMemberPosition(Ast.FromElement fromElement)
    {
        FromElement = fromElement;
    }
}

public class AssociationMemberPosition : AutoCompletionPosition
{
    public IEntity ContextObject { get; }

    public IAssociation Association { get; }

    internal AssociationMemberPosition(IEntity contextObject, IAssociation association)
    {
        ContextObject = contextObject;
        Association = association;
    }
}

public class ScopeModulePosition : AutoCompletionPosition
{
    public OqlScope Scope { get; }
    public string ModuleName { get; }

    /// <summary>
    /// Calls the base constructor explicitly, which the other subclasses do implicitly, with the
    /// same effect.
    /// </summary>
    internal ScopeModulePosition(OqlScope scope, string moduleName) : base()
    {
        this.Scope = scope;
        this.ModuleName = moduleName;
    }
}

public class EntityMemberModulePosition : AutoCompletionPosition
{
    public IEntity ContextObject { get; }

    public string ModuleName { get; }

    internal EntityMemberModulePosition(IEntity contextObject, string moduleName)
    {
        ContextObject = contextObject;
        ModuleName = moduleName;
    }
}

public class AssociationMemberModulePosition : AutoCompletionPosition
{
    public IEntity ContextObject { get; }

    public IAssociation Association { get; }

    public string ModuleName { get; }

    internal AssociationMemberModulePosition(IEntity contextObject, IAssociation association, string moduleName)
    {
        ContextObject = contextObject;
        Association = association;
        ModuleName = moduleName;
    }
}
