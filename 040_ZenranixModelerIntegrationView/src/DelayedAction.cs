using System;

namespace Zenranix.Modeler.Integration.View
{
	/// <summary>
	/// Runs an action once a given time has passed without a new trigger (for example, rebuilding
	/// an editor only after the user stops typing). The timer ticks on the UI thread, so the action
	/// may touch controls.
	/// </summary>
	internal sealed class DelayedAction
	{
		private readonly System.Windows.Forms.Timer timer;
		private Action pendingAction;

		public DelayedAction(int delayInMilliseconds)
		{
			timer = new System.Windows.Forms.Timer { Interval = delayInMilliseconds };
			timer.Tick += (sender, e) => ExecuteAction();
		}

		/// <summary>
		/// Starts the wait again; only the last triggered action runs.
		/// </summary>
		public void Trigger(Action action)
		{
			pendingAction = action;
			timer.Stop();
			timer.Start();
		}

		/// <summary>
		/// Runs the pending action now, if any, instead of waiting for the timer.
		/// </summary>
		public void ExecuteAction()
		{
			timer.Stop();
			var action = pendingAction;
			pendingAction = null;
			action?.Invoke();
		}
	}
}
