using Zenranix.Modeler.Projects;
#nullable enable

namespace Zenranix.Modeler.Common
{
    /// <summary>
    /// Marker interface for identifiers which refer to named documents (i.e. are found with <see cref="Identifiables.GetNamed"/>).
    /// </summary>
    public interface INamedDocumentIdentifier : IIdentifier
    {
        /// <summary>
        /// Resolves directly to the named document, with no Result wrapper.
        /// </summary>
        INamedDocument ResolveAsDocument(IHasContext context);
    }
}
