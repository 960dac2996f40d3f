namespace Zenranix.Modeler.Utility.ErrorHandling
{
	/// <summary>
	/// An implementation of this interface is responsible for handling unrecoverable exceptions.
	/// </summary>
	public interface IUnrecoverableErrorHandler
	{
		/// <summary>
		/// Method shows error dialog to the user and shut down Modeler (java messaging connection, zenranix server etc.)
		/// </summary>
		void ShowErrorAndShutDown();
	}
}
