/*
 * Contract that walks a microflow for the given suggestion points and returns a TraverseResult.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio
{
    public interface IModelWalker
    {
        TraverseResult Walk(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints);
    }
}
