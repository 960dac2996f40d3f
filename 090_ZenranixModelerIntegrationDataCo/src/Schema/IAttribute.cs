/*
 * One entity attribute, holding the service name and a display name separately. Its type is always
 * primitive, and its flags carry per-attribute filter, sort, update and create capabilities.
 */
namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IAttribute
    {
        string DisplayName { get; }

        string RemoteName { get; }

        /// <summary>The name the older callers read: the service's name (RemoteName).</summary>
        string Name { get; }

        string OriginalType { get; }

        IPrimitiveZenranixType ZenranixType { get; }

        bool IsComplex { get; }

        PlatformSupport PlatformSupport { get; set; }

        ElementDocumentation Documentation { get; set; }

        bool Filterable { get; }

        bool Sortable { get; }

        bool Updatable { get; }

        bool RepresentsStream { get; }

        bool Creatable { get; }
    }
}
