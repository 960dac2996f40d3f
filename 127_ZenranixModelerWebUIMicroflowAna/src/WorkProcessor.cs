/*
 * Memoizes DoProcess results by Key in a shared global cache and a per-thread cache. Process
 * checks global, then local. It then walks the Parent chain. If an equal item appears there, the
 * recursion is cut: the conservative result is cached locally, and the ancestors in between lose
 * global caching. Results and thrown exceptions are otherwise cached and replayed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Zenranix.Modeler.WebUI.MicroflowAnalyzer;

public abstract class WorkProcessor<TWork, TResult> where TWork : class, IWorkItem<TWork, TResult>
{
	private struct WorkResult
	{
		public TResult? result;
		public ExceptionDispatchInfo? exception;

		/// <summary>
		/// Rethrows a captured exception with its original stack trace, so a cached failure fails
		/// each later lookup the same way.
		/// </summary>
		public TResult ToResult()
		{
			exception?.Throw();
			return result!;
		}
	}

	private readonly ConcurrentDictionary<string, WorkResult> globalCache = new ConcurrentDictionary<string, WorkResult>();

	private readonly ThreadLocal<Dictionary<string, WorkResult>> localCache =
		new ThreadLocal<Dictionary<string, WorkResult>>(() => new Dictionary<string, WorkResult>(), true);

	protected abstract TResult DoProcess(TWork work);

	public void ClearLocalCache()
	{
		if (localCache.IsValueCreated)
		{
			localCache.Value!.Clear();
		}
	}

	public void ResetCaches()
	{
		globalCache.Clear();
		foreach (Dictionary<string, WorkResult>? cache in localCache.Values)
		{
			cache.Clear();
		}
	}

	public TResult Process(TWork work)
	{
		if (globalCache.TryGetValue(work.Key, out WorkResult globalResult))
		{
			return globalResult.ToResult();
		}

		Dictionary<string, WorkResult> localCache = this.localCache.Value!;
		if (localCache.TryGetValue(work.Key, out WorkResult localResult))
		{
			return localResult.ToResult();
		}

		(IEnumerable<TWork> parents, bool isRecursive) = CollectParents(work);

		if (isRecursive)
		{
			// These parents are recursive calls to the same microflow. We don't want to cache the result globally,
			// because the result might indicate incomplete state.
			foreach (TWork parent in parents)
			{
				parent.CacheGlobally = false;
			}

			TResult conservativeResult = work.GetConservativeResult();
			localCache[work.Key] = new WorkResult { result = conservativeResult };
			return conservativeResult;
		}

		WorkResult newResult = new WorkResult();
		try
		{
			newResult.result = DoProcess(work);
		}
		catch (Exception e)
		{
			newResult.exception = ExceptionDispatchInfo.Capture(e);
		}

		if (work.CacheGlobally)
		{
			// Overwrites any entry another thread stored for the same key in the meantime; the
			// last writer wins.
			globalCache.AddOrUpdate(work.Key, newResult, (k, v) => newResult);
		}
		else
		{
			localCache[work.Key] = newResult;
		}

		return newResult.ToResult();
	}

	private (IEnumerable<TWork> parents, bool isRecursive) CollectParents(TWork work)
	{
		var visited = new List<TWork>();
		for (TWork? current = work.Parent; current != null; current = current.Parent)
		{
			// Recursion is detected by Equals on items, not Key. Example: work C whose chain is B,
			// A, C adds B and A, then returns ([B, A], true).
			if (current.Equals(work))
			{
				// This means that the work is a recursive call.
				return (visited, true);
			}

			visited.Add(current);
		}

		return (visited, false);
	}
}
