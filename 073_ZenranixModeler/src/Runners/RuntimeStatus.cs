/*
 * Runtime stages, in order: Off, Launching, Starting and Started.
 */
namespace Zenranix.Modeler.Runners
{
    public enum RuntimeStatus
    {
        Off,
        Launching,
        Starting,
        Started
    }
}
