/*
 * Builds drawable views for suggestion points within a given microflow.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Animations;

namespace Zenranix.Modeler.ObleVio.View
{
    public interface ISuggestionPointViewFactory
    {
        IReadOnlyList<ISuggestionPointView> Create(IReadOnlyList<ISuggestionPoint> suggestionPoints,
            IMicroflowBase microflow);
    }
}
