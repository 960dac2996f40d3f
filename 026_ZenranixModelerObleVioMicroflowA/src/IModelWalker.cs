/*
 * Contract that walks a microflow for a list of suggestion points and returns a TraverseResult.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    public interface IModelWalker
    {
        TraverseResult Walk(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints);
    }
}
