/*
 * Raised when a package's contents do not match the expected module and document layout.
 */
using System;

namespace Zenranix.Modeler.Packages
{
    class PackageFormatException : Exception
    {
        public PackageFormatException(string message) : base(message) { }
    }
}
