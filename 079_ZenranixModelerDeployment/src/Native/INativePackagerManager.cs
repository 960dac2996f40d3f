/*
 * Disposable manager of a native packager with start and stop tasks, a serving state and a console
 * command. It raises events when serving stops or fails, and bundles a project for iOS or Android.
 */
using Zenranix.Modeler.Core;
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Deployment.Native
{
    public interface INativePackagerManager :
        IDisposable
    {
        bool IsServing { get; }

        bool ShouldStartServing { get; }

        string ServeConsoleCommand { get; }

        Task StartServing();

        Task StopServing();

        event Action ServingPackagerStopped;
        event Action ServingPackagerFailed;

        Task BundleIOS(IProject project);

        Task BundleAndroid(IProject project);
    }
}
