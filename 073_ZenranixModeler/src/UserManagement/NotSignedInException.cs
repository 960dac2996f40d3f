/*
 * Exception signalling that no user is signed in; it can be built with a message alone or with an
 * inner exception.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
	public class NotSignedInException : Exception
	{
		public NotSignedInException(string message) : base(message)
		{
		}

		public NotSignedInException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
