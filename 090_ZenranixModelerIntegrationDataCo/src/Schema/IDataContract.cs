/*
 * Defines the parsed data contract: a schema holding entities, associations, actions and
 * enumerations, plus query segment support and documentation. Entities carry their names,
 * capability flags, attributes and key as strings. EntitySet is an Option because an entity need
 * not have one, and RemoteIdentifier is nullable. Only Documentation and PlatformSupport on an
 * entity can be set.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.DataContract.Schema
{
    public interface IEntity
    {
        string Name { get; }

        string Namespace { get; }

        string QualifiedName { get; }

        Option<string> EntitySet { get; }

        RemoteId? RemoteIdentifier { get; }

        bool Countable { get; }

        bool Streamable { get; }

        bool Readable { get; }

        bool Creatable { get; }

        bool Updatable { get; }

        bool Deletable { get; }

        bool TopSupported { get; }

        bool SkipSupported { get; }

        IReadOnlyCollection<IAttribute> Attributes { get; }

        IReadOnlyCollection<string> Key { get; }

        ElementDocumentation Documentation { get; set; }

        PlatformSupport PlatformSupport { get; set; }
    }

    public interface IEnumeration
    {
        string Name { get; }

        string FullName { get; }

        IReadOnlyCollection<string> Values { get; }
    }

    public interface ISchema
    {
        IReadOnlyCollection<IEntity> Entities { get; }

        IReadOnlyCollection<IAssociation> Associations { get; }

        IReadOnlyCollection<IAction> Actions { get; }

        IReadOnlyCollection<IEnumeration> Enumerations { get; }

        bool? SupportsQuerySegment { get; }

        [CanBeNull]
        ElementDocumentation Documentation { get; }
    }
}
