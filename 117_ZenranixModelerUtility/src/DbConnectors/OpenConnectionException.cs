/*
 * Signals that a database connection could not be opened.
 */
using System;

namespace Zenranix.Modeler.Utility.DbConnectors
{
    public class OpenConnectionException : Exception
    {
        public OpenConnectionException(string message) : base(message)
        {
        }
    }
}
