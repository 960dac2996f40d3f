/*
 * Lists the outcomes an open attempt can report; Success is the zero default.
 */
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    public enum OpenProjectStatus
    {
        Success = 0,
        Cancelled = 1,
        OtherError = 2,
        CannotLock = 3,
        FileNotFound = 4,
        Unknown = 5
    }
}
