/*
 * Supplies the current time as a long; the session manager reads it once, for the session start.
 */
namespace Zenranix.Modeler.Analytics
{
    public interface ITimestampProvider
    {
        long Now { get; }
    }
}
