/*
 * Signals a connector failure caused by authentication, so callers can catch it apart from other
 * connector errors.
 */
namespace Zenranix.Modeler.Sprintr
{
	using System;

	public class SprintrAuthenticationException : SprintrConnectorException
	{
		public SprintrAuthenticationException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
