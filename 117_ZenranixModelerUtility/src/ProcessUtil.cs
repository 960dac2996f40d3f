/*
 * Extension that starts a process and runs cleanupAction after it exits, or immediately if Start
 * throws, and then rethrows that exception.
 */
using System;
using System.Diagnostics;

namespace Zenranix.Modeler.Utility
{
    public static class ProcessUtil
    {
        public static void Start(this Process process, Action cleanupAction)
        {
            Validate.ArgumentNotNull(process, "process");
            Validate.ArgumentNotNull(cleanupAction, "cleanupAction");

            // EnableRaisingEvents must be set and the Exited handler attached before Start, so
            // Exited is raised even for a process that ends at once.
            process.EnableRaisingEvents = true;

            process.Exited += delegate
            {
                cleanupAction();
            };

            try
            {
                process.Start();
            }
            catch
            {
                cleanupAction();
                throw;
            }
        }
    }
}
