/*
 * Internal exception for rejected credentials, always built with both a message and an inner
 * exception.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
	internal class InvalidCredentialsException : Exception
	{
		public InvalidCredentialsException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
