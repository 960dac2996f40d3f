/*
 * Keeps a reference count per allowed root path and refuses access to any path outside every root
 * whose count is above zero. WithAllowedPath grants a root for the length of one call and releases
 * it in finally. As a result, nested or overlapping grants of the same root stay counted.
 */
using System;
using System.Collections.Concurrent;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility
{
	public abstract class WhitelistAware : IHasWhitelist
	{
		private readonly ILogger logger;
		private readonly ConcurrentDictionary<string, int> allowedPathCounts = new ConcurrentDictionary<string, int>();

		protected WhitelistAware(ILogManager logManager)
		{
			logger = logManager.GetCurrentClassLogger();
		}

		public void AddAllowedPath(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				throw new ArgumentNullException(nameof(path));
			}

			logger.Debug($"Adding allowed path '{path}'");
			// Counts nest: two adds give 2, and after one remove the count is 1 and the path stays
			// allowed.
			var newCount = allowedPathCounts.AddOrUpdate(path, 1, (_, currentCount) => currentCount + 1);
			logger.Debug($"Allowed path '{path}' count is now {newCount}");
		}

		public void RemoveAllowedPath(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				throw new ArgumentNullException(nameof(path));
			}
			
			logger.Debug($"Removing allowed path '{path}'");
			// An unknown path is inserted as 0 and removed at once. The following Remove deletes
			// the entry only while its value is exactly 0, so an Add that races in between is not
			// lost.
			var newCount = allowedPathCounts.AddOrUpdate(path, 0, (_, currentCount) => currentCount - 1);
			((System.Collections.Generic.ICollection<System.Collections.Generic.KeyValuePair<string, int>>)allowedPathCounts).Remove(new System.Collections.Generic.KeyValuePair<string, int>(path, 0));
			logger.Debug($"Allowed path '{path}' count is now {newCount}");
		}

		public void EnsurePathSafety(string path)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				throw new ArgumentException($"Invalid file or directory '{path}'.");
			}

			logger.Debug($"Validating access to path '{path}'");
			foreach (var (allowedPath, count) in allowedPathCounts)
			{
				if (count > 0 && PathUtil.IsInRootPath(path, allowedPath))
				{
					return;
				}
			}
			
			throw new UnauthorizedAccessException($"Access to the file or directory '{path}' is denied.");
		}

		public void WithAllowedPath(string path, Action action)
		{
			AddAllowedPath(path);
			try
			{
				action();
			}
			finally
			{
				RemoveAllowedPath(path);
			}
		}

		public T WithAllowedPath<T>(string path, Func<T> func)
		{
			AddAllowedPath(path);
			try
			{
				return func();
			}
			finally
			{
				RemoveAllowedPath(path);
			}
		}
	}
}
