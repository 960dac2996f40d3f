using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

/// <summary>
/// An entity type read from the contract; PlatformSupport gathers reasons such as a missing or
/// nullable key.
/// </summary>
public class Entity : IEntity
{
    /// <summary>
    /// Key holds attribute names, which are expected to match entries in Attributes.
    /// </summary>
    private readonly Collection<IAttribute> attributes = [];
    private readonly Collection<string> key = [];

    public string Name { get; set; }
    public string Namespace { get; set; }
    public string QualifiedName { get; set; }

    /// <summary>
    /// Represents the name of the top-level object that can contain instances of this entity.
    /// This will be some value if it is allowed, otherwise it will be None.
    /// </summary>
    public Option<string> EntitySet { get; set; }
    /// <summary>
    /// Depends on EntitySet and Name, so setting either changes the id and any association id built
    /// from it.
    /// </summary>
    public RemoteId? RemoteIdentifier => RemoteId.CreateNullable(EntitySet, Name);
    public bool Countable { get; set; }
    public bool Streamable { get; set; }
    public bool Readable { get; set; }
    public bool Creatable { get; set; }
    public bool Updatable { get; set; }
    public bool Deletable { get; set; }

    /// <summary>
    /// Top and Skip support are kept apart because a service may allow one without the other.
    /// </summary>
    public bool TopSupported { get; set; }
    public bool SkipSupported { get; set; }
    public ICollection<IAttribute> Attributes => attributes;

    IReadOnlyCollection<IAttribute> IEntity.Attributes => attributes;

    public ICollection<string> Key => key;

    IReadOnlyCollection<string> IEntity.Key => key;

    public PlatformSupport PlatformSupport { get; set; }
    public ElementDocumentation Documentation { get; set; }
}
