/*
 * Exception that keeps a version string next to its message so a handler can read it back.
 */
using Zenranix.Modeler.Sprintr.Api;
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
