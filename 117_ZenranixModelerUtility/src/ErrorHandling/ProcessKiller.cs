/*
 * Ends the current process at once through Process.Kill, skipping normal shutdown.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Utility.ErrorHandling
{
    [Service]
    public class ProcessKiller : IProcessKiller
    {
        public void KillStudioPro()
        {
            var process = Process.GetCurrentProcess();
            process.Kill();
        }
    }
}
