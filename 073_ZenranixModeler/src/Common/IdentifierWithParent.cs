/*
 * Extends Identifier to identifiers that live inside a parent's scope. Each one is linked to a
 * parent identifier, so names, equality, hashing, change events and resolution all take the parent
 * chain into account. Resolving first resolves the parent through ResolveCache, then asks the
 * subclass for the objects in that parent's scope and keeps those whose name matches exactly. The
 * TIdentifier parameter names the concrete subclass itself.
 */
namespace Zenranix.Modeler.Common;

using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

/// <summary>
/// An identifier for an object that resides in another object scope (container). For example, type 'Address' exists in the scope of Module 'Customer'.
/// </summary>
public abstract class IdentifierWithParent<TIdentifier, TIdentifiable, TParent> : Identifier<TIdentifiable>
    where TIdentifier : IdentifierWithParent<TIdentifier, TIdentifiable, TParent>
    where TIdentifiable : class, IIdentifiable
    where TParent : class, IIdentifiable
{
    protected IdentifierWithParent(Identifier<TParent> parentId, string name) : base(name)
    {
        // Every instance must have a parent: a null parent throws, so ParentId is never null.
        if (parentId == null)
            throw new ArgumentNullException(nameof(parentId));
        this.ParentId = parentId;
    }

    /// <summary>
    /// Subscribing also hooks the parent, so the handler runs when this name or any ancestor's name
    /// changes, for example when the module of Mod.Doc is renamed.
    /// </summary>
    public override event Action Changed
    {
        add
        {
            base.Changed += value;
            this.ParentId.Changed += value;
        }
        remove
        {
            base.Changed -= value;
            this.ParentId.Changed -= value;
        }
    }

    public Identifier<TParent> ParentId { get; }

    public override void MakeIdenticalTo(IIdentifier newIdentifier)
    {
        // The replacement must have the same generic shape; otherwise InvalidOperationException is
        // thrown before anything is changed.
        if (newIdentifier is not IdentifierWithParent<TIdentifier, TIdentifiable, TParent> casted)
            throw new InvalidOperationException();

        base.MakeIdenticalTo(newIdentifier);
        // The name is copied first, then the parent chain recursively, so the whole dotted name
        // ends up identical.
        this.ParentId.MakeIdenticalTo(casted.ParentId);
    }

    /// <summary>
    /// Drops the module prefix when the parent is the given module. Mod.Doc prints "Doc" for module
    /// Mod, and "Mod.Doc" for any other module or for null.
    /// </summary>
    public string ToString(IModule module)
    {
        if (module == null || !this.ParentId.Equals(module.Identifier))
            return ToString();
        return Name;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(base.GetHashCode(), this.ParentId.GetHashCode());
    }

    public override bool Equals(object obj)
    {
        // The base check already requires the same runtime type, which makes the cast below safe.
        if (!base.Equals(obj))
            return false;

        var other = (IdentifierWithParent<TIdentifier, TIdentifiable, TParent>)obj;
        return Equals(other.ParentId, this.ParentId);
    }

    public override IEnumerable<IIdentifier> GetAllIdentifiers()
    {
        // Yields the outermost parent first and this identifier last, e.g. Mod then Mod.Doc.
        foreach (var i in this.ParentId.GetAllIdentifiers())
        {
            yield return i;
        }
        yield return this;
    }

    public override Result<IIdentifiable> ResolveUntypedUncached(IHasContext context)
    {
        var parent = ResolveCache.Instance.Resolve(this.ParentId, context);
        if (parent.Successful)
        {
            // The name match is ordinal and case-sensitive; VerifySingle then rejects zero or
            // several matches.
            var objs = GetObjectsInSameScope(parent.Value).Where(o => string.CompareOrdinal(o.Name, this.Name) == 0);
            return this.VerifySingle<IIdentifiable>(objs);
        }
        // A failed parent resolve is passed on with its exception and message.
        return Result.Failure<IIdentifiable>(parent.Exception, parent.ErrorMessage);
    }

    protected abstract IEnumerable<TIdentifiable> GetObjectsInSameScope(TParent parent);

    public override Result<IDocument> GetDocument(IHasContext context)
    {
        // Defaults to the parent's document; identifiers that name a document themselves override
        // this.
        return this.ParentId.GetDocument(context);
    }

    public override string DebuggerDisplay
    {
        get
        {
            // Prefixes the whole parent chain's display, e.g. "Mod (Module) > " followed by this
            // link's own display.
            return this.ParentId.DebuggerDisplay + " > " + base.DebuggerDisplay;
        }
    }
}
