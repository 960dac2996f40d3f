/*
 * Builds a BiDiFeature from a flag, using its value as the status and its inactive reason as the
 * end-of-life message.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.SprintrConnector.Features
{
	[Service]
	internal class BiDiFeatureParser : ISprintrFeatureParser
	{
		public string FeatureName { get; } = "EnableBiDi";

		public IFeature Parse(SprintrFeatureFlag featureFlag)
		{
			return new BiDiFeature(featureFlag.Value, featureFlag.ReasonFeatureNotActive);
		}
	}
}
