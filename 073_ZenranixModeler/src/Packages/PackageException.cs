/*
 * Package failure whose ToString gives only the message, or the message, a newline and the inner
 * exception's text, without this exception's stack trace.
 */
using System;

namespace Zenranix.Modeler.Packages
{
    public class PackageException : Exception
    {
        public PackageException(string message) : base(message) { }

        public PackageException(string message, Exception innerException) : base(message, innerException) { }

        public override string ToString()
        {
            return this.InnerException is null ? this.Message : (this.Message + Environment.NewLine + this.InnerException);
        }
    }
}
