using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// This interface represents a progress dialog that can display either an indeterminate or 
	/// determinate progress bar. An indeterminate progress bar is used when you don't know how long
	/// it will take to complete an operation.
	/// In contrast, a determinate progress bar is used if the length of a specific operation can be determined, for example
	/// if you need to read 100 objects. In that case, each time an object is done, you will notify this class using 
	/// <see cref="IProgressInfo"/>.Step.
	///
	/// To use this component, implementations call methods with a delegate. The method will handle all UI and tear down stuff
	/// and call the delegate when all preparation is done, in a background thread so the UI is not blocked.
	/// </summary>
	public interface IProgressDialog
	{
		/// <summary>
		/// Displays a progress dialog where the progress can optionally be reported and where the operation being conducted
		/// may be cancelled or not. The dialog is closed after execution finishes.
		/// </summary>
		/// <param name="reportsProgress">True if the action supports progress reporting and that the number of calls to 
		/// <see cref="IProgressInfo.Step"/> equal the max set with by calling <see cref="IProgressInfo.MaxSteps"/>.</param>
		/// <param name="supportsCancellation">True if <see cref="IProgressInfo.AddCanceller"/> is supported and the background
		/// thread listens to this cancellation request using <see cref="System.Threading.CancellationToken.ThrowIfCancellationRequested"/></param>
		/// <param name="action">The action to execute while showing the progress dialog</param>
		/// <returns>True if the operation completed successfully or false if it was cancelled (only returned if the action
		/// supports cancellation).</returns>
		bool Do(bool reportsProgress, bool supportsCancellation, Action<IProgressInfo> action);

		/// <summary>
		/// Performs an action on a background thread and handles all necessary window popups to display it's state, i.e.
		/// an indeterminate progress bar.
		/// <see cref="Modeler.Utility.Progress.Progress.Wrap{T}"/> for a helper method to implement this in a safe way.
		/// Note that you cannot modify any objects in any thread but the main thread. This means patterns like reading the value
		/// of a checkbox are unsafe. In that case you have to call the version that only takes a message.
		/// </summary>
		/// <typeparam name="T">The type to return</typeparam>
		/// <param name="message">The message to display in the progress bar. "Loading..." will be displayed when null.
		/// May be empty string to only show the indeterminate progress bar.</param>
		/// <param name="action">The action to execute.</param>
		T Do<T>(string message, [InstantHandle] Func<T> action);

		/// <summary>
		/// Like <see cref="Do{T}(string,Func{T})"/>. T is the return type of the function called, used to
		/// automatically close the Progress window.
		/// </summary>
		void Do(string message, [InstantHandle] Action action);
	}
}
