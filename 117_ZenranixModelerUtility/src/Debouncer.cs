/*
 * Delays an action per key so that only the last call of a burst runs. Each call cancels the
 * pending wait stored under the same name, which defaults to the caller's member name, and then
 * registers its own. With a 300 ms interval, calls at 0 and 100 ms leave only the second to run,
 * near 400 ms.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Utility
{
	public class Debouncer
	{
		private readonly object lockObj = new object();
		private readonly Dictionary<string, CancellationTokenSource> actionTokens = new Dictionary<string, CancellationTokenSource>();

		public async Task Debounce(int interval, Action action, [System.Runtime.CompilerServices.CallerMemberName] string actionName = "")
		{
			lock (lockObj)
			{
				if (actionTokens.ContainsKey(actionName))
				{
					actionTokens[actionName].Cancel();
				}
			}

			var newTokenSource = new CancellationTokenSource();
			lock (lockObj)
			{
				actionTokens[actionName] = newTokenSource;
			}

			try
			{
				await Task.Delay(interval, newTokenSource.Token);
			}
			catch (TaskCanceledException)
			{
				// ignore since we only want the last event. If THIS event was cancelled, what's the need?
				return;
			}

			// A cancel that arrives after the delay has already finished still counts as
			// superseded.
			if (newTokenSource.IsCancellationRequested)
			{
				return;
			}

			lock (lockObj)
			{
				actionTokens.Remove(actionName);
			}

			action();
		}
	}
}
