/*
 * A service that, on each Create call, builds a new SuppressionChecker holding the given rules.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectUserSettings;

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
