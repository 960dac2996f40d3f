/*
 * Lists three merge outcomes, keeping a refused merge separate from a failed one.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum MergeResultStatus
    {
        Refused,
        Success,
        Failure
    }
}
