using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
#nullable enable
namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Marker interface for objects which might be referred to by an <see cref="Identifier"/>.
    /// </summary>
    /// <remarks>
    /// This interface is currently only implemented by <see cref="NamedDocument"/> and <see cref="ModuleProxy"/>,
    /// but the intention is to extend this to things like <see cref="MicroflowExpression"/>, so the identifiers
    /// for these can be resolved through the 'identifier parsers' which are extendable by the modeler extensions.
    /// The used identifiers can then be found with the IHasIdentifiers interface and these can replace the
    /// structure walker logic. It is no longer dependent on a Client/server type model and any document can
    /// implement this interface.
    /// </remarks>
    public interface IIdentifiable : INamedObject, IStorageObject, IHasContext
    {
        /// <summary>
        /// How other objects refer to this one. The type also implements IHasContext, so it can
        /// itself be passed as the context when an identifier is resolved.
        /// </summary>
        Identifier Identifier { get; }
    }
}
