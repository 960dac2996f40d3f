/*
 * Classifies an association target: system session, system user, or anything else.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Detectors.Utils
{
    internal enum AssociatedWithKind
    {
        SystemSession,
        SystemUser,
        Other
    }
}
