/*
 * Immutable result of a failed commit. It holds the caught exception, a message and whether the
 * failure was an authorization problem, all set once by the constructor.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
	public sealed class CommitError
	{
		public CommitError(System.Exception exception, string errorMessage, bool isAuthorizationError)
		{
			this.Exception = exception;
			this.ErrorMessage = errorMessage;
			this.IsAuthorizationError = isAuthorizationError;
		}

		public System.Exception Exception { get; }

		public string ErrorMessage { get; }

		public bool IsAuthorizationError { get; }
	}
}
