/*
 * Monitors garbage collection activity, optionally at a given check interval.
 */
using System;

namespace Zenranix.Modeler.Core.View.Profiling
{
	internal interface IGCActivityMonitor
	{
		bool IsRunning { get; }
		void Start();
		void Start(TimeSpan checkInterval);
		void Stop();
	}
}
