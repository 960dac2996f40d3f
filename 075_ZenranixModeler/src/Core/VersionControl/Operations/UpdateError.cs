/*
 * Describes a failed update with a message and an authentication flag; the second constructor also
 * records the exception behind it.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Core.VersionControl.Operations
{
	public sealed class UpdateError
	{
		public UpdateError(string errorMessage, bool isAuthenticationError)
		{
			this.ErrorMessage = errorMessage;
			this.IsAuthenticationError = isAuthenticationError;
		}

		public UpdateError(System.Exception exception, string errorMessage, bool isAuthenticationError)
			: this(errorMessage, isAuthenticationError)
		{
			this.Exception = exception;
		}

		/// <summary>
		/// This is null when the two-argument constructor was used, because only the three-argument
		/// one sets it.
		/// </summary>
		[CanBeNull]
		public System.Exception Exception { get; }

		public string ErrorMessage { get; }

		public bool IsAuthenticationError { get; }
	}
}
