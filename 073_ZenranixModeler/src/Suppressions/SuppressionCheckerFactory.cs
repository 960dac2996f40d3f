using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Suppressions
{
    [Service]
    public class SuppressionCheckerFactory : ISuppressionCheckerFactory
    {
        /// <summary>
        /// Each call wraps the given rules in a new checker.
        /// </summary>
        public ISuppressionChecker Create(SuppressionRules suppressionRules)
        {
            return new SuppressionChecker(suppressionRules);
        }
    }
}
