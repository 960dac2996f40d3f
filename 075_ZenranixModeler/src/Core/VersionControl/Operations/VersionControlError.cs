/*
 * Pairs a version-control exception with a flag marking authentication failures; the class is not
 * sealed, so it can be derived from.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations
{
	public class VersionControlError
	{
		public VersionControlError(System.Exception exception, bool isAuthenticationError)
		{
			this.Exception = exception;
			this.IsAuthenticationError = isAuthenticationError;
		}

		public System.Exception Exception { get; }

		public bool IsAuthenticationError { get; }
	}
}
