using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Element for one exposed entity in a schema or mapping tree. Its children come from the exposed
/// entity's members and are built only on first access to CachedChildren.
/// </summary>
[DebuggerDisplay("{DebuggerDisplay, nq}")]
[ModelClass("MessageDefinitions", "EntityElement", SdkName = "MessageDefinitions$EntityElement")]
public sealed class EntityElement : Element
{
    public override string DisplayName => LocalName;

    public ExposedEntity ExposedEntity { get; }

    /// <summary>
    /// Indicates whether the entity is writable.
    /// </summary>
    public override bool CanWrite { get; }

    private readonly object createChildrenLock = new();

    private bool childrenCreated;

    /// <summary>
    /// Creates a new Entity Element based on the <paramref name="exposedEntity"/>.
    /// An entity element has the name of the exposed entity as
    /// internal name and as external name the external name
    /// of the <paramref name="exposedEntity"/>.
    /// The path in the <paramref name="exposedEntity"/> is the child path
    /// of the <paramref name="path"/>.
    /// </summary>
    public EntityElement(IDocumentObject container, IElementPath path, ExposedEntity exposedEntity)
        : base(container, ElementType.Object, PrimitiveType.Unknown, path, exposedEntity.MinOccurs,
                exposedEntity.MaxOccurs, exposedEntity.Nillable, exposedEntity.ExposedName,
                exposedEntity.ExposedItemName)
    {
        ExposedEntity = exposedEntity;
        // An exposed entity whose entity no longer resolves counts as writable. Otherwise the
        // entity's own write capability decides.
        CanWrite = exposedEntity.Entity?.Capabilities.CanWrite.Successful ?? true;
    }

    public override LegacyElementNode LegacyCreateElementNode(bool isImport)
    {
        return new LegacyEntityElementNode(this, isImport);
    }

    /// <summary>
    /// The children of the <see cref="EntityElement"/> are created in a deferred manner
    /// For that reason all depending code (SchemaEditor) should use CachedChildren instead of Children
    /// Accessing CachedChildren creates (once) the children and caches them for easy and efficient reuse
    /// </summary>
    public override IList<IElement> CachedChildren
    {
        get
        {
            // Once built, the children are returned as they are, so later changes to the exposed
            // entity's members are not picked up here.
            if (childrenCreated)
            {
                return Children;
            }

            CreateChildren();
            return Children;
        }
    }

    private void CreateChildren()
    {
        List<Element> children;
        lock (createChildrenLock)
        {
            // The child list is built inside the lock, so two first accesses on different threads
            // don't each fill Children.
            children = EntityElementFactory.GetChildElements(this);

            // Clear and AddRange run in one JustDo call, so Children is replaced as a whole and
            // never holds duplicates from an earlier fill.
            UndoManager.JustDo(this, () =>
            {
                Children.Clear();

                Children.AddRange(children);
            });
            // The flag is set only after the children are in place, so if GetChildElements throws,
            // the next access tries again.
            childrenCreated = true;
        }
    }

    /// <summary>
    /// Retrieves the path for this element by <paramref name="contentType"/> type.
    /// </summary>
    public override IElementPath GetPath(ContentType contentType)
    {
        // Input content uses the element's own path. Every other content type sees the entity as
        // an object inside an anonymous array, with the fixed path "(Array)/(Object)".
        return contentType switch
        {
            ContentType.Xml => Path,
            _ => new ElementPath().AddNameStep("(Array)").AddNameStep("(Object)")
        };
    }

    /// <summary>
    /// Determines if the <paramref name="otherElement"/> refers to the same
    /// source object as this element. This is used to only determine whether
    /// values in DataObject or DataType elements should be saved, but is not
    /// a complete method.
    /// </summary>
    public override bool RefersToSameSource(IElement otherElement)
    {
        // Compares exposed entities by ==, so the elements must wrap the same ExposedEntity, not
        // just one with an equal identifier.
        return (otherElement as EntityElement)?.ExposedEntity == ExposedEntity;
    }

    // Constructor is required for serialization and de-serialization
    public EntityElement(IDocumentObject container) : base(container)
    {
    }
}
