/*
 * Adapts a Feature to IFeatureInfo; a feature counts as end-of-life only when its LifeCycle is
 * exactly "EndOfLife" (case-sensitive).
 */
using Zenranix.Modeler.DMServiceConnector;

namespace Zenranix.Modeler.Main
{
    class FeatureInfo : IFeatureInfo
    {
        readonly Feature feature;

        public FeatureInfo(Feature feature)
        {
            this.feature = feature;
        }

        public bool IsEndOfLife
        {
            get { return feature.LifeCycle == "EndOfLife"; }
        }

        public string EndOfLifeMessage
        {
            get { return feature.EndOfLifeMessage; }
        }
    }
}
