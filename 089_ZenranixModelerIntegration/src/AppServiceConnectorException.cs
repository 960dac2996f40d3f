/*
 * Exception that carries only a message string, passed straight to the base Exception.
 */
using System;

namespace Zenranix.Modeler.Integration
{
    public class AppServiceConnectorException : Exception
    {
        public AppServiceConnectorException(String message) : base(message)
        {
        }
    }
}
