/*
 * Base type for deployment errors, pairing the message with a details string that defaults to
 * empty.
 */
using System;

namespace Zenranix.Modeler.Deployment
{
    public class DeploymentException : Exception
    {
        public string Details { get; }

        public DeploymentException(string message, string details = "") : base(message)
        {
            Details = details;
        }
    }
}
