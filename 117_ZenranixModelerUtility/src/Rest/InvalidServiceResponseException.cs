/*
 * Service response exception carrying the schema validation messages collected for one response.
 * ToString returns those messages joined by newlines instead of the usual exception text.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Rest
{
    public class InvalidServiceResponseException : ServiceResponseException
    {
        private readonly IEnumerable<string> validationErrorMessages;

        public InvalidServiceResponseException(string serviceName, IEnumerable<string> validationErrorMessages)
            : base(serviceName)
        {
            this.validationErrorMessages = validationErrorMessages;
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, validationErrorMessages);
        }
    }
}
