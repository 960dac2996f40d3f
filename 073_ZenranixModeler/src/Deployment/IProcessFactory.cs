namespace Zenranix.Modeler.Deployment
{
	using Zenranix.Modeler.Utility.Progress;

	/// <summary>
	/// Interface for a factory to get deployment processes
	/// </summary>
	public interface IProcessFactory
	{
		/// <summary>
		/// Creates an IProcess
		/// </summary>
		/// <param name="title">The title</param>
		/// <param name="allowCancel">Indicates that the process is cancellable</param>
		/// <returns>The created process</returns>
		IProcess Create(string title, bool allowCancel = true);

		/// <summary>
		/// Creates an IProcess with exception handling.
		/// </summary>
		/// <param name="title">The title</param>
		/// <param name="allowCancel">Indicates that the process is cancellable</param>
		/// <returns>The created process</returns>
		IProcess CreateWithExceptionHandling(string title, bool allowCancel = true);
	}
}
