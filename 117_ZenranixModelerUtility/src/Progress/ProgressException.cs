/*
 * Exception that wraps another exception as its inner exception, with an empty message of its own.
 */
using System;

namespace Zenranix.Modeler.Utility.Progress
{
    public class ProgressException : ApplicationException
    {
        public ProgressException(Exception innerException) : base("", innerException)
        {
        }
    }
}
