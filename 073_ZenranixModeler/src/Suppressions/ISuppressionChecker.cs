/*
 * Declares a check of whether a reported problem is suppressed, either overall or at a given
 * location, and a factory that builds such a checker from suppression rules.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ProjectUserSettings;

namespace Zenranix.Modeler.Suppressions
{
    public interface ISuppressionChecker
    {
        bool IsSuppressed(IProblemInfo problem);

        bool IsSuppressedForLocation(IProblemInfo problem, ILocation location);
    }

    public interface ISuppressionCheckerFactory
    {
        ISuppressionChecker Create(SuppressionRules suppressionRules);
    }
}
