using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler
{
	/// <summary>
	/// Class Profiling. It stands in namespace Zenranix.Modeler: Zenranix.Modeler.Utility.Profiling is the
	/// namespace of the performance logs, and a class can't share its full name with a namespace.
	/// </summary>
	public static class Profiling
	{
		/// <summary>
		/// Both collections are shared static state; all access to them is locked on sessions.
		/// </summary>
		private static readonly List<ProfilingSession> sessions = new List<ProfilingSession>();
		private static readonly Dictionary<string, int> counters = new Dictionary<string, int>();

		/// <summary>
		/// Enables this instance.
		/// </summary>
		/// <returns><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</returns>
		[PublicAPI]
		public static bool Enabled { get; set; }

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public static void Reset()
		{
			lock (sessions)
			{
				sessions.Clear();
				counters.Clear();
			}
		}

		/// <summary>
		/// Starts the specified cost centre.
		/// </summary>
		/// <param name="costCentre">The cost centre.</param>
		/// <returns>IDisposable.</returns>
		[PublicAPI]
		public static IDisposable Start(string costCentre = null)
		{
			if (!Enabled)
			{
				return ProfilingSession.Empty;
			}

			if (string.IsNullOrEmpty(costCentre))
			{
				// With no name given, the cost centre becomes the caller's type and method, e.g.
				// "Ns.Type.Method".
				var frame = new StackFrame(1, true);
				var stackMethod = frame.GetMethod();
				costCentre = stackMethod.DeclaringType?.FullName + "." + stackMethod.Name;
			}
			var session = new ProfilingSession(costCentre);
			lock (sessions)
			{
				sessions.Add(session);
			}
			return session;
		}

		/// <summary>
		/// Counts the specified counter name.
		/// </summary>
		/// <param name="counterName">Name of the counter.</param>
		[PublicAPI]
		public static void Count(string counterName)
		{
			lock (sessions)
			{
				if (!counters.ContainsKey(counterName))
				{
					counters.Add(counterName, 0);
				}
				counters[counterName]++;
			}
		}

		/// <summary>
		/// Reports the timings.
		/// </summary>
		/// <returns>System.String.</returns>
		public static string ReportTimings()
		{
			if (!Enabled)
			{
				return "";
			}

			lock (sessions)
			{
				var report = "";
				foreach (var session in sessions)
				{
					report += $"{session}\n";
				}

				if (counters.Count > 0)
				{
					report += "------\n";
				}
				// Counters are listed highest count first.
				report += counters.Keys.OrderByDescending(k => counters[k]).Select(k => $"#{k}: {counters[k]}").NewlineSeparated();
				Reset();
				return report;
			}
		}
	}

	/// <summary>
	/// Class ProfilingSession.
	/// </summary>
	internal sealed class ProfilingSession : IDisposable
	{
		/// <summary>
		/// Each thread keeps its own stack of open sessions; trackAllValues lets the constructor
		/// number threads by their position in Values.
		/// </summary>
		private static readonly ThreadLocal<Stack<ProfilingSession>> runningSessions =
			new ThreadLocal<Stack<ProfilingSession>>(() => new Stack<ProfilingSession>(), true);

		private readonly Stopwatch stopWatch;
		private readonly int currentSessionDepth;
		private readonly int currentThread;
		private readonly string costCentre;

		/// <summary>
		/// Gets the empty.
		/// </summary>
		/// <value>The empty.</value>
		public static IDisposable Empty => new EmptyProfilingSession();

		/// <summary>
		/// Initializes a new instance of the <see cref="ProfilingSession"/> class.
		/// </summary>
		/// <param name="costCentre">The cost centre.</param>
		public ProfilingSession(string costCentre)
		{
			this.costCentre = costCentre;
			// Depth is read before the push, so a top-level session has depth 0.
			currentSessionDepth = runningSessions.Value.Count;
			// Thread number 0 is shown without a prefix in the report.
			currentThread = runningSessions.Values.IndexOf(runningSessions.Value);
			runningSessions.Value.Push(this);
			stopWatch = new Stopwatch();
			stopWatch.Start();
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		void IDisposable.Dispose()
		{
			// Sessions must be disposed innermost first on the thread that created them; anything
			// else throws.
			if (ReferenceEquals(runningSessions.Value.Peek(), this))
			{
				runningSessions.Value.Pop();
				stopWatch.Stop();
			}
			else
			{
				throw new InvalidOperationException("Dispose order is invalid");
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			var indenting = GetIndenting(currentSessionDepth);
			// Sessions not yet disposed are reported as still running.
			var elapsed = stopWatch.IsRunning ? "still running" : $"{stopWatch.ElapsedMilliseconds} ms";
			var threadNumber = currentThread != 0 ? $"[{currentThread}]" : "";
			return threadNumber + indenting + costCentre + ": " + elapsed;
		}

		/// <summary>
		/// Gets the indenting.
		/// </summary>
		/// <param name="level">The level.</param>
		/// <returns>System.String.</returns>
		private static string GetIndenting(int level)
		{
			// Depth 2 gives "|   |---": one "|   " per level above 1, then the branch marker.
			if (level == 0)
			{
				return "";
			}

			var result = "";
			if (level > 1)
			{
				result = Enumerable.Repeat("|   ", level - 1).Aggregate((s1, s2) => s1 + s2);
			}
			return result + "|---";
		}

		/// <summary>
		/// No-op disposable handed out while profiling is disabled.
		/// </summary>
		class EmptyProfilingSession : IDisposable
		{
			void IDisposable.Dispose()
			{
			}
		}
	}
}
