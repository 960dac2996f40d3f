/*
 * Service states, declared in this order: stopped, launched, starting, started.
 */
namespace Zenranix.Modeler.Runners
{
    public enum ServiceStatus
    {
        Stopped,
        Launched,
        Starting,
        Started,
    }
}
