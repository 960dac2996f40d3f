/*
 * Runs a project locally with a chosen configuration and covers three services: the runtime, the
 * native packager and the web bundler. Each service reports its lifecycle through events and a
 * ServiceStatus property. Run starts work for a project and configuration, and Stop returns a
 * bool. The runner also exposes a runtime controller, an admin password as SecureString, and a
 * settable log level for automatic subscription.
 */
using System;
using System.Security;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.Runners
{
    public interface ILocalRunner
    {
        event Action DeploymentFinished;
        event Action DeploymentFailed;
        event Action RuntimeLaunching;
        event Action RuntimeStarted;
        event Action ReloadingModel;
        /// <summary>
        /// This is the only event that carries data, a string passed along with the runtime start
        /// failure.
        /// </summary>
        event Action<string> RuntimeStartFailed;
        event Action RuntimeStopped;

        event Action NativePackagerLaunching;
        event Action NativePackagerStarted;
        event Action NativePackagerStopped;
        
        event Action WebBundlerFailed;
        event Action WebBundlerLaunching;
        event Action WebBundlerStarted;
        event Action WebBundlerStopped;
        
        ServiceStatus RuntimeStatus { get; }
        ServiceStatus NativePackagerStatus { get; }
        ServiceStatus ModernWebBundlerServiceStatus { get; }
        
        SecureString AdminPassword { get; }
        IRuntimeController RuntimeController { get; }
        
        public LogLevel AutoSubscribeLogLevel { get; set; }
        
        void Run(IProject project, IConfiguration configuration);
        
        bool Stop();
    }
}
