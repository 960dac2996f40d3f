/*
 * Defines a runner that starts a project locally and stops it. The runner raises events as the
 * runtime and a native packager move through their lifecycle, and it exposes the ServiceStatus of
 * each, the admin password and the runtime controller.
 */
using System;
using System.Security;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RALMETIXConnector;

namespace Zenranix.Modeler.Runners
{
	public interface ILocalRunner
    {
		event Action RuntimeLaunching;
        event Action RuntimeStarted;
        event Action ReloadingModel;
        event Action<string> RuntimeStartFailed;
        event Action RuntimeStopped;
		event Action NativePackagerLaunching;
		event Action NativePackagerStarted;
		event Action NativePackagerStopped;

		void Run(IProject project);
		/// <summary>
		/// Unlike Run, which returns nothing, Stop returns a bool.
		/// </summary>
		bool Stop();

	    ServiceStatus RuntimeStatus { get; }
	    ServiceStatus NativePackagerStatus { get; }

		/// <summary>
		/// The admin password is held as a SecureString, not as a plain string.
		/// </summary>
		SecureString AdminPassword { get; }

		IRuntimeController RuntimeController { get; }

		LogLevel AutoSubscribeLogLevel { get; set; }
	}

	/// <summary>
	/// The members have implicit values in declaration order, from Off = 0 to Started = 3, so
	/// default(ServiceStatus) is Off.
	/// </summary>
	public enum ServiceStatus
	{
		Off,
		Launching,
		Starting,
		Started
	}
}
