/*
 * A monitor that can be started and stopped and reports whether it is running.
 */
namespace Zenranix.Modeler.Controls;

public interface IDeadlockMonitor
{
    bool IsRunning { get; }

    void Start();

    void Stop();
}
