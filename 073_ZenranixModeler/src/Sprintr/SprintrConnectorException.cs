/*
 * Base exception for connector failures, carrying the underlying cause as its inner exception.
 */
namespace Zenranix.Modeler.Sprintr
{
	using System;

	public class SprintrConnectorException : Exception
	{
		public SprintrConnectorException(string message, Exception innerException)
			: base(message, innerException) { }
	}
}
