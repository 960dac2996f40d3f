/*
 * SignInManager throws this when user data or tokens are requested while signed out, or when the
 * ID token cannot be read.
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
