/*
 * Lets a document object expose the identifier of an entity it holds.
 */
using Zenranix.Modeler.DomainModels;

#nullable enable
namespace Zenranix.Modeler.Common
{
    public interface IEntityContainer : IDocumentObject
    {
        EntityIdentifier EntityId { get; }
    }
}
