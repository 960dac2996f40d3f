/*
 * Exceptions the connector throws for portal failures; the authentication one derives from the
 * general one, so a catch of SprintrConnectorException also catches it.
 */
using System;

namespace Zenranix.Modeler.Sprintr
{
    public class SprintrConnectorException : Exception
    {
        public SprintrConnectorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class SprintrAuthenticationException : SprintrConnectorException
    {
        public SprintrAuthenticationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
