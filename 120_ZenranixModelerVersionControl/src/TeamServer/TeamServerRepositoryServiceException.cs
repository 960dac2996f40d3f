/*
 * Exception carrying a message and, optionally, an inner cause, so an underlying failure can be
 * wrapped without losing it.
 */
using System;

namespace Zenranix.Modeler.VersionControl.TeamServer
{
    public class TeamServerRepositoryServiceException : Exception
    {
        public TeamServerRepositoryServiceException(string message)
            : base(message)
        {
        }

        public TeamServerRepositoryServiceException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
