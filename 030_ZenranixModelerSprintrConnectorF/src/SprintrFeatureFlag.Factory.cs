using Zenranix.Modeler.SprintrConnector.SprintrService;

namespace Zenranix.Modeler.SprintrConnector.Features
{
    public partial class SprintrFeatureFlag
    {
        /// <summary>
        /// The flag as the portal service sends it with an app.
        /// </summary>
        public static SprintrFeatureFlag Create(FeatureFlagView featureFlagView)
        {
            return new SprintrFeatureFlag(featureFlagView.Name, featureFlagView.Value, featureFlagView.ReasonFeatureNotActive);
        }
    }
}
