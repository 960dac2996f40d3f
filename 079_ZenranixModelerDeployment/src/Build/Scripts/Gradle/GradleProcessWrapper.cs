/*
 * Adapts a System.Diagnostics.Process to IGradleProcess by passing the status queries straight
 * through and, on Windows, killing a whole process tree by running taskkill on the process id.
 */
using System.Diagnostics;

namespace Zenranix.Modeler.Deployment.Build.Scripts.Gradle
{
    public class GradleProcessWrapper : IGradleProcess
    {
        private Process gp;

        public GradleProcessWrapper(Process process)
        {
            this.gp = process;
        }

        public bool HasExited()
        {
            return gp.HasExited;
        }

        public int ExitCode()
        {
            return gp.ExitCode;
        }

        public void Kill(bool entireProcessTree)
        {
            // net48's Process.Kill stops only the process itself; on Windows taskkill /T stops its children too.
            if (entireProcessTree && Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Waits for taskkill to finish before Kill returns; taskkill's own exit code is
                // not checked.
                using (var taskKill = Process.Start(new ProcessStartInfo("taskkill", $"/PID {gp.Id} /T /F") { CreateNoWindow = true, UseShellExecute = false }))
                {
                    taskKill.WaitForExit();
                }
            }
            else
            {
                gp.Kill();
            }
        }

        public Process GetProcess()
        {
            return gp;
        }
    }
}
