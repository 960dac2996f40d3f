/*
 * Controls a packager process with Start and Stop, and reports completion or a crash with a
 * message through events.
 */
using System;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
    interface IRNPackager
    {
        event Action<string> PackagerCrashed;
        event Action PackagingCompleted;
        void Start();
        void Stop();
    }
}
