/*
 * Disposable web bundler that starts for a project, with or without production mode, publishes its
 * status, stops, and reports peak memory usage.
 */
using Zenranix.Modeler.Core;
using System;

namespace Zenranix.Modeler.Deployment.Web
{
    public interface IModernWebServingBundler :
        IDisposable
    {
        IObservable<ModernWebBundlerStatus> Status { get; }

        void Start(IProject project, bool isProduction);

        void Stop();

        ModernWebBundlerMemoryUsage GetPeakMemoryUsage();
    }
}
