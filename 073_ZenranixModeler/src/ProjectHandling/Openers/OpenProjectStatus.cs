/*
 * Outcomes of opening a project, including lock and missing-file failures.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public enum OpenProjectStatus
    {
        Success,
        Cancelled,
        OtherError,
        CannotLock,
        FileNotFound,
        Unknown
    }
}
