/*
 * Exception that carries, besides its message, the version string that was not supported.
 */
using System;

namespace Zenranix.Modeler.VersionControl
{
    public class UnsupportedVersionException : Exception
    {
        public string Version { get; }

        public UnsupportedVersionException(string message, string version) : base(message)
        {
            Version = version;
        }
    }
}
