/*
 * Builds one view for each suggestion point that the location calculator could place. Ghost points
 * get a ghost view with their connection point, and all other points get the generic view.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View
{
    [Service]
    public class SuggestionPointViewFactory : ISuggestionPointViewFactory
    {
        private readonly ISuggestionPointLocationCalculator locationCalculator;

        public SuggestionPointViewFactory(ISuggestionPointLocationCalculator locationCalculator)
        {
            this.locationCalculator = locationCalculator;
        }

        public IReadOnlyList<ISuggestionPointView> Create(IReadOnlyList<ISuggestionPoint> suggestionPoints, IMicroflowBase microflow)
        {
            // Points missing from the calculator's dictionary get no view. The output follows
            // dictionary enumeration, which need not match the input order.
            return this.locationCalculator.CalculateLocations(suggestionPoints, microflow)
                .Select<KeyValuePair<ISuggestionPoint, SuggestionPointLocation>, ISuggestionPointView>(kvp =>
                {
                    var (suggestionPoint, location) = kvp;

                    switch (suggestionPoint)
                    {
                        case GhostSuggestionPoint ghostSuggestionPoint:
                            return new GhostSuggestionPointView(ghostSuggestionPoint, location.Location, location.ConnectionPoint);
                        default:
                            // No connection point is passed here, since the calculator sets one
                            // only for ghost points.
                            return new SuggestionPointView<ISuggestionPoint>(suggestionPoint, location.Location);
                    }
                })
                .ToList();
        }
    }
}
