using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.SprintrConnector.Features
{
    /// <summary>
    /// Turns the portal's feature flag named FeatureName into a feature.
    /// </summary>
    [RegisterAll]
    public interface ISprintrFeatureParser
    {
        string FeatureName { get; }

        IFeature Parse(SprintrFeatureFlag featureFlag);
    }
}
