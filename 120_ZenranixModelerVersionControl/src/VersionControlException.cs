using System;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// MX Repository exception
    /// </summary>
    public class VersionControlException : Exception
    {
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public VersionControlException( string message )
            : base( message )
        {
        }
    }
}
