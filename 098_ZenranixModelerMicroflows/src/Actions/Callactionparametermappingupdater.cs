/*
 * Rebuilds a call's parameter mappings. It gathers the updated mappings, clears the existing ones,
 * adds each updated mapping back, and then post-processes the call's element tree. Update uses the
 * injected postprocessor, and UpdateStatic uses the static postprocessing entry point.
 */
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions;

[Service]
public partial class CallActionParameterMappingUpdater : ICallActionParameterMappingUpdater
{
    private readonly IPostprocessor postprocessor;

    public CallActionParameterMappingUpdater(IPostprocessor postprocessor)
    {
        this.postprocessor = postprocessor;
    }

    public void Update<TDocumentCall>(TDocumentCall documentCall)
        where TDocumentCall : IDocumentCall
    {
        // The new list is gathered while the call is still unchanged, and only then are the old
        // mappings removed.
        var updatedMappings = GetUpdatedParameterMappings(documentCall);
        documentCall.ClearParameterMappings();

        foreach (var updatedMapping in updatedMappings)
        {
            documentCall.AddParameterMapping(updatedMapping);
        }

        // Post-processing runs after every mapping has been added, so it sees the final set.
        postprocessor.PostprocessElementTree(documentCall);
    }

    public static void UpdateStatic<TDocumentCall>(TDocumentCall documentCall)
        where TDocumentCall : IDocumentCall
    {
        var updatedMappings = GetUpdatedParameterMappings(documentCall);
        documentCall.ClearParameterMappings();

        foreach (var updatedMapping in updatedMappings)
        {
            documentCall.AddParameterMapping(updatedMapping);
        }

        // This is the same sequence as Update, for callers that have no injected postprocessor.
        Postprocessor.PostprocessElementTreeStatic(documentCall);
    }
}
