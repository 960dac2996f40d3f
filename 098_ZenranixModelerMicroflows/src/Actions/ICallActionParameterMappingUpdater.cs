/*
 * Updates the parameter mappings of a document call, for any call type that implements
 * IDocumentCall.
 */
namespace Zenranix.Modeler.Microflows.Actions;

public interface ICallActionParameterMappingUpdater {
    void Update<TDocumentCall>(TDocumentCall documentCall) where TDocumentCall : IDocumentCall;
}
