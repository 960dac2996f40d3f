using System;
using System.Reflection;
using Zenranix.Modeler.Utility;
using Eto.Forms;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// Marshals work onto the Eto application thread; Execute blocks until done, ExecuteAsync
	/// queues and returns.
	/// </summary>
	[Service]
	internal class GuiThreadExecutor : IGuiThreadExecutor, Zenranix.Modeler.Controls.IGuiThreadExecutor
	{
		public void Execute(Action action) => Application.Instance.Invoke(WrapActionWithRethrowHack(action));

		public T Execute<T>(Func<T> func) => Application.Instance.Invoke(WrapActionWithRethrowHack(func));

		public void ExecuteAsync(Action action) => Application.Instance.AsyncInvoke(WrapActionWithRethrowHack(action));

		/// <summary>
		/// Runs the action later on the GUI thread; the task ends when it has run. The GUI queue has
		/// one priority, so lowPriority changes nothing.
		/// </summary>
		public System.Threading.Tasks.Task ExecuteAsyncAsTask(Action action, bool lowPriority = false) =>
			ExecuteAsyncAsTask(() =>
			{
				action();
				return true;
			});

		public System.Threading.Tasks.Task<T> ExecuteAsyncAsTask<T>(Func<T> func)
		{
			var completion = new System.Threading.Tasks.TaskCompletionSource<T>();
			Application.Instance.AsyncInvoke(() =>
			{
				try
				{
					completion.SetResult(func());
				}
				catch (Exception ex)
				{
					completion.SetException(ex);
				}
			});
			return completion.Task;
		}

		/// <summary>
		/// Wraps the action so that an exception thrown inside it is rethrown with its original stack trace.
		/// </summary>
		private static Action WrapActionWithRethrowHack(Action action)
		{
			return () =>
				{
					try
					{
						action.Invoke();
					}
					catch (Exception ex)
					{
						Rethrow(ex);
					}
				};
		}

		private static Func<T> WrapActionWithRethrowHack<T>(Func<T> action)
		{
			return () =>
				{
					try
					{
						return action.Invoke();
					}
					catch (Exception ex)
					{
						Rethrow(ex);
					}

					// Never reached, since Rethrow always throws; present to satisfy the compiler.
					return default(T);
				};
		}

		/// <summary>
		/// Rethrows with the original stack trace kept, so exceptions crossing the thread hop still
		/// point at where they were thrown.
		/// </summary>
		private static void Rethrow(Exception ex)
		{
			// preserve the original stack trace before rethrowing
			typeof(Exception).GetMethod("PrepForRemoting", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ex, new object[0]);
			throw ex;
		}
	}
}
