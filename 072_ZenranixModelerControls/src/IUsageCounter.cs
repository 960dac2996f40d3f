/*
 * Reports memory and CPU usage for a named process and whether it has exited; it can also be
 * disposed.
 */
namespace Zenranix.Modeler.Controls;

public interface IUsageCounter
{
    void Dispose();
    double GetMemoryUsage();
    double GetCpuUsage();
    bool HasProcessExited { get; }
    string ProcessName { get; }
}
