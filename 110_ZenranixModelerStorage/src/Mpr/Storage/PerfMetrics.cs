using System;
using System.Diagnostics;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Profiling
{
	/// <summary>
	/// Named timers for storage operations: <c>Measure</c> starts one and the returned handle,
	/// when disposed, writes the elapsed time to the trace log.
	/// </summary>
	public static class PerfMetrics
	{
		public static readonly PerfMetric MPRJournalLogSingle = new PerfMetric("MPR journal: log single entry");
	}

	public sealed class PerfMetric
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		public PerfMetric(string name)
		{
			Name = name;
		}

		public string Name { get; }

		public IDisposable Measure(string description)
		{
			return new Measurement(this, description);
		}

		private sealed class Measurement : IDisposable
		{
			private readonly PerfMetric metric;
			private readonly string description;
			private readonly Stopwatch stopwatch = Stopwatch.StartNew();

			public Measurement(PerfMetric metric, string description)
			{
				this.metric = metric;
				this.description = description;
			}

			public void Dispose()
			{
				stopwatch.Stop();
				if (logger.IsTraceEnabled)
					logger.Log(LogLevel.Trace, $"{metric.Name}: {description} took {stopwatch.ElapsedMilliseconds} ms");
			}
		}
	}
}
