/*
 * A factory turns a SuppressionRules value into a checker. The checker tells whether a problem is
 * suppressed overall, or at a given location.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Shared;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Suppressions
{
    public interface ISuppressionCheckerFactory
    {
        ISuppressionChecker Create(SuppressionRules suppressionRules);
    }

    public interface ISuppressionChecker
    {
        bool IsSuppressed(IProblemInfo problem);

        bool IsSuppressedForLocation(IProblemInfo problem, ILocation location);
    }

}
