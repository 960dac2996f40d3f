/*
 * Attribute model whose Name is always its RemoteName. Filterable and Sortable default to true,
 * while the other flags default to false.
 */
using System;

namespace Zenranix.Modeler.Integration.DataContract.Schema;

public class Attribute : IAttribute
{
    public string DisplayName { get; set; }
    public string RemoteName { get; set; }
    public string Name => RemoteName;
    public string OriginalType { get; set; }
    public IPrimitiveZenranixType ZenranixType { get; set; }

    /// <summary>
    /// A remote name containing '/', such as "Address/City", counts as complex. A null RemoteName
    /// throws here.
    /// </summary>
    public bool IsComplex => RemoteName.Contains('/');

    public PlatformSupport PlatformSupport { get; set; }

    public ElementDocumentation Documentation { get; set; }
    public bool Updatable { get; set; }
    public bool RepresentsStream { get; set; }

    public bool Creatable { get; set; }

    public bool Filterable { get; set; } = true;

    public bool Sortable { get; set; } = true;
}
