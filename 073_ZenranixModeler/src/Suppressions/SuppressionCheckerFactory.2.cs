/*
 * Service that wraps the given rules in a new SuppressionChecker on every call.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Suppressions
{
	[Service]
	public class SuppressionCheckerFactory : ISuppressionCheckerFactory
	{
		public ISuppressionChecker Create(SuppressionRules suppressionRules)
		{
			return new SuppressionChecker(suppressionRules);
		}
	}
}
