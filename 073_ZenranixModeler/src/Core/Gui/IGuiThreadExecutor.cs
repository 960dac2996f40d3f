using System;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// Runs work on the Eto GUI thread. Both Execute overloads block the caller until the work is
	/// done; ExecuteAsync does not.
	/// </summary>
	public interface IGuiThreadExecutor
	{
		/// <summary>
		/// Executes an action on the Eto GUI thread synchronously
		/// </summary>
		void Execute(Action action);

		/// <summary>
		/// Executes a function on the Eto GUI thread synchronously
		/// Returns the result of that function
		/// </summary>
		T Execute<T>(Func<T> func);

		/// <summary>
		/// Executes an action on the Eto GUI thread asynchronously, in a fire and forget pattern
		/// Caller will not wait for the GUI thread to finish the action and will continue execution
		/// </summary>
		void ExecuteAsync(Action action);
	}
}
