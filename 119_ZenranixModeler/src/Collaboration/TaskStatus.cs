/*
 * Gives the status of a collaboration task: running, finished or failed. Running has the value
 * zero, so it is the default.
 */
namespace Zenranix.Modeler.Collaboration
{
    public enum TaskStatus
    {
        Running,
        Finished,
        Failed
    }
}
