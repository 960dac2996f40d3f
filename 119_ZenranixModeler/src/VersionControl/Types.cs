/*
 * Holds shared version-control enums and a constant: push kinds, merge cancellation reasons, merge
 * form types and the SVN metadata property key.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum PushKind
    {
        /// <summary>
        /// None is 0, so a default PushKind is None, not Unsupported.
        /// </summary>
        Unsupported = -1,
        None = 0,
        Auto = 1,
        Manual = 2,
        Silent = 3,
        BranchTip = 4
    }

    public enum MergeCancellationReason
    {
        RevisionsAlreadyMerged,
        MixedRevisions,
        UncommittedChanges
    }

    public enum RevMergeFormType
    {
        Wizard = 0,
        PortFix = 1,
        Feature = 2,
        Advanced = 3
    }

    public static class SvnConstants
    {
        public const string METADATA_PROPERTY_KEY = "mx:metadata";
    }
}
