/*
 * Sorts an association into SystemSession, SystemUser, or Other for everything else.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Detectors.Utils {
    internal enum AssociatedWithKind {
        SystemSession,
        SystemUser,
        Other
    }
}
