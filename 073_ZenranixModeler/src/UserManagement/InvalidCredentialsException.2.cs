/*
 * Exception carrying a message and the inner exception that caused it, with no added members.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
    class InvalidCredentialsException : Exception
    {
        public InvalidCredentialsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
