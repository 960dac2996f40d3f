/*
 * Gathers new-app starting points from every injected provider into one list, which is built on
 * the first request and reused by every later call.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.View.Dashboard.StartingPoints;

[Service]
public class NewAppStartingPointManager : INewAppStartingPointManager
{
    private readonly IEnumerable<INewAppStartingPointProvider> newAppStartingPointProviders;

    public NewAppStartingPointManager(IEnumerable<INewAppStartingPointProvider> newAppStartingPointProviders)
    {
        this.newAppStartingPointProviders = newAppStartingPointProviders;
    }

    private List<INewAppStartingPoint> StartingPoints { get; set; }

    public IReadOnlyList<INewAppStartingPoint> GetStartingPoints()
    {
        // The list is filled only once, so providers are not consulted again and an empty result
        // is cached like any other.
        if (StartingPoints == null)
            CollectProviders();

        return StartingPoints;
    }

    private void CollectProviders()
    {
        StartingPoints = new List<INewAppStartingPoint>();
        foreach (INewAppStartingPointProvider provider in newAppStartingPointProviders)
        {
            IReadOnlyList<INewAppStartingPoint> items = provider.GetStartingPoints();
            // A provider that returns null contributes nothing instead of making the collection
            // fail.
            if (items != null)
                StartingPoints.AddRange(items);
        }
    }
}
