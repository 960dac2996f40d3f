using System;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// Runs code on the dispatcher thread, the only thread from which UI components may be
	/// accessed.
	/// </summary>
	public interface IDispatcher
	{
		/// <summary>
		/// Returns true if the call context is not the dispatcher thread. If false is returned, 
		/// it's safe to access UI components. Any other thread must call <see cref="Invoke"/> instead.
		/// </summary>
		bool InvokeRequired { get; }
		/// <summary>
		/// Runs the action on the dispatcher thread; use it whenever InvokeRequired is true.
		/// </summary>
		void Invoke(Action action);
	}
}
