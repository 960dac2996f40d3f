/*
 * Turns the suggestion points of a microflow into the view objects that stand for them in the
 * editor.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    public interface ISuggestionPointViewFactory
    {
        IReadOnlyList<ISuggestionPointView> Create(IReadOnlyList<ISuggestionPoint> suggestionPoints, IMicroflowBase microflow);
    }
}    
