/*
 * Starts a web bundler for a project, with or without production mode, publishes its status, and
 * records stop requests.
 */
using Zenranix.Modeler.Core;
using System;

namespace Zenranix.Modeler.Deployment.Web
{
    public interface IModernWebBundlerManager
    {
        IObservable<ModernWebBundlerStatus> Status { get; }

        bool RequestedToStop { get; }

        void Start(IProject project, bool isProduction);

        void RequestStop();
    }
}
