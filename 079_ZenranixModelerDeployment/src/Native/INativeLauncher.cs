/*
 * Declares a contract to check, start and stop a native launch, with packager stop and failure
 * events.
 */
namespace Zenranix.Modeler.Deployment.Native
{
    using System;

    public interface INativeLauncher
    {
        event Action PackagerStopped;
        event Action PackagerCompilationFailed;

        bool ShouldRun();
        bool LaunchNative();
        void Stop();
    }
}
