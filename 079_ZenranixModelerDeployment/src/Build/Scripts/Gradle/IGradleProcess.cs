/*
 * Abstracts a running Gradle process so callers can poll it, read its exit code, kill it, or reach
 * the underlying Process.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Deployment.Build.Scripts.Gradle
{
    public interface IGradleProcess
    {
        bool HasExited();
        int ExitCode();
        void Kill(bool entireProcessTree);
        Process GetProcess();
    }
}
