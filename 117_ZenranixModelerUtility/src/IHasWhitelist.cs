using System;
using Generic.DI.Attributes;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// This interface is an indication that a class can contain on whitelist and it provides
	/// standard operations upon this whitelist
	/// </summary>
	[RegisterAll]
	public interface IHasWhitelist
	{
		/// <summary>
		/// Adds a new path to the whitelist: new entry for this path will be added to the given incident IF
		/// there has been no whitelist entry yet
		/// </summary>
		/// <param name="path">The path to be added to the whitelist</param>
		void AddAllowedPath([NotNull] String path);

		/// <summary>
		/// Removes a path from the whitelist
		/// </summary>
		/// <param name="path">The path to be removed from the whitelist</param>
		void RemoveAllowedPath([NotNull] String path);

		/// <summary>
		/// Checks if a path is safe enough to be used: it's not on whitelist and it's not on a blacklist
		/// </summary>
		/// <param name="path">The path whoses security safety should be checked</param>
		/// <exception cref="SecurityException">If the given path is not on whitelist or if it's on blacklist</exception>
		void EnsurePathSafety([NotNull] String path);

		/// <summary>
		/// Executes a provided piece of code with a given path in whitelist. Conventionally, it adds the given path to the list of allowed
		/// paths, then executes the givne action, and then an finally block removes the path from the allowed paths.
		///
		/// This method should always be preferred over <code>AddAllowedPath</code> &amp; <code>RemoveAllowedPath</code> due to its
		/// guarantee that whitelist will not contain allowed given whitelist entry anymore once the action returns.
		///
		/// If the given action throws an exception, then the finally block will still be executed, which remove the path from the
		/// whitelist. The exception is allowed to propagate as usual.
		/// </summary>
		/// <param name="path">The path to be added to the list of path to execute the action with</param>
		/// <param name="action">The action to execute with the given, technically, temporary whitelist.</param>
		/// <remarks>Since this method interacts with the path list, and it's single-threaded, there should be no race conditions</remarks>
		void WithAllowedPath([NotNull] String path, [NotNull] Action action);

		/// <summary>
        /// Executes a provided piece of code with a given path in whitelist. Conventionally, it adds the given path to the list of allowed
        /// paths, then executes the given action, and then an finally block removes the path from the allowed paths.
        ///
        /// This method should always be preferred over <code>AddAllowedPath</code> &amp; <code>RemoveAllowedPath</code> due to its
        /// guarantee that whitelist will not contain allowed given whitelist entry anymore once the action returns.
        ///
        /// If the given action throws an exception, then the finally block will still be executed, which remove the path from the
        /// whitelist. The exception is allowed to propagate as usual.
		/// </summary>
		/// <param name="path">The path to be added to the list of path to execute the action with</param>
		/// <param name="func">The function to execute with the given, technically, temporary whitelist.</param>
		/// <returns>Result of the specified function</returns>
		/// <remarks>Since this method interacts with the path list, and it's single-threaded, there should be no race conditions</remarks>
		T WithAllowedPath<T>([NotNull] String path, [NotNull] Func<T> func);
	}
}
