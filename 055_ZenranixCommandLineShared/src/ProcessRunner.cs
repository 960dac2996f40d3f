/*
 * Runs an IProcess on the console, calling its steps in order and passing itself to each step as
 * the progress sink. Unless quiet is set, it prints each step title and each reported message.
 * Numeric progress is discarded.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.CommandLine.Shared
{
	public class ProcessRunner : IProgressInfo
	{
		private readonly bool quiet;

		public ProcessRunner(bool quiet = false)
		{
			this.quiet = quiet;
		}

		/// <summary>
		/// Cancellation is never requested, and setting Cancelled or requesting cancellation has no
		/// effect, so every step runs to completion or throws.
		/// </summary>
		public bool CancellationPending => false;

		public bool Cancelled
		{
			get => false;
			set { }
		}

		public CancellationToken CancellationToken => CancellationToken.None;

		public bool IsCancellationRequested => false;

		public void RequestCancellation()
		{
		}

		public void ThrowIfCancellationRequested()
		{
		}

		public void ReportMessage(string message)
		{
			if (!quiet)
			{
				Console.WriteLine(" * " + message);
			}
		}

		public void ReportMessage(LocalizableString message)
		{
			ReportMessage((string)message);
		}

		public void ReportProgress(long current, long total)
		{

		}

		/// <summary>
		/// A step that throws ends the loop, so later steps do not run and the exception reaches
		/// the caller.
		/// </summary>
		public void Run(IProcess process)
		{
			foreach (Step step in process.Steps)
			{
				if (!quiet)
				{
					Console.WriteLine($"Executing step '{step.Title}'");
				}

				step.Run(this);
			}
		}
	}
}
