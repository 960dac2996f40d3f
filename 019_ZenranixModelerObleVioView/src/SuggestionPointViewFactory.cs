/*
 * Turns suggestion points into views. The location calculator places them first, then each placed
 * point is wrapped in a view. Ghost points get a GhostSuggestionPointView that also carries their
 * connection point; all other kinds get the generic SuggestionPointView.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.ObleVio.View
{
    [Service]
    public class SuggestionPointViewFactory : ISuggestionPointViewFactory
    {
        private readonly ISuggestionPointLocationCalculator locationCalculator;

        public SuggestionPointViewFactory(
            ISuggestionPointLocationCalculator locationCalculator
            )
        {
            this.locationCalculator = locationCalculator;
        }

        public IReadOnlyList<ISuggestionPointView> Create(IReadOnlyList<ISuggestionPoint> suggestionPoints, IMicroflowBase microflow)
        {
            // Points with no location are missing from this dictionary, so they get no view.
            var locations = locationCalculator.CalculateLocations(suggestionPoints, microflow);

            // Views follow the dictionary's enumeration order, not necessarily the input order.
            return locations.Select(kvp =>
            {
                var (suggestionPoint, location) = kvp;
                // The cast gives both branches of the switch expression a common type.
                return (ISuggestionPointView)(suggestionPoint switch
                {
                    GhostSuggestionPoint ghostSuggestionPoint => new GhostSuggestionPointView(ghostSuggestionPoint,
                        location.Location, location.ConnectionPoint),
                    _ => new SuggestionPointView<ISuggestionPoint>(suggestionPoint, location.Location)
                });
            }).ToList();
        }
    }
}
