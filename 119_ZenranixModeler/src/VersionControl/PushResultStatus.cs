/*
 * Lists three push outcomes, keeping a refused push separate from a failed one.
 */
namespace Zenranix.Modeler.VersionControl
{
    public enum PushResultStatus
    {
        Refused,
        Success,
        Failure
    }
}
